// Stand-in for the DoozyUI add-on: a UI element whose show animation is a wait of inAnimationDuration game seconds.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace DoozyUI
{
	public class UIElement : MonoBehaviour
	{
		public float inAnimationDuration;
		public UnityEvent onInAnimationsFinish = new UnityEvent();
		public bool isVisible;

		public void Show(bool instantAction)
		{
			gameObject.SetActive(true);
			isVisible = true;
			if (instantAction) onInAnimationsFinish.Invoke();
			else StartCoroutine(InAnimation());
		}

		private IEnumerator InAnimation()
		{
			yield return new WaitForSeconds(inAnimationDuration);
			onInAnimationsFinish.Invoke();
		}
	}
}
