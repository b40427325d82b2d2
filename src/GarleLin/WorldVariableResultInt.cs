/*
 * Displays an integer world variable and can count up to it with a DOTweenAnimateInt. Awake shows
 * the final value, or the starting fraction when isTween is set. Tween then animates from value
 * times tweenStartPercent up to value, writing each step into the text.
 */
using UnityEngine;
using TMPro;
using DarkTonic.CoreGameKit;
using UnityEngine.Events;
using DG.Tweening;

namespace GarleLin
{
	public class WorldVariableResultInt : MonoBehaviour
	{
		[SerializeField]
		private string variableName;

		[SerializeField]
		private TextMeshProUGUI textMesh;

		[SerializeField]
		private string prefix;

		[SerializeField]
		private bool isTweenOnStart;

		[SerializeField]
		private float tweenStartPercent;

		[SerializeField]
		private DOTweenAnimateInt tweener;

		[SerializeField]
		private bool isTween;

		private void Awake ()
		{
			int value = WorldVariableTracker.GetWorldVariable(variableName).CurrentIntValue;

			if (isTween) {
				// A value of 200 with tweenStartPercent 0.5 shows 100; the int cast drops
				// fractions, so 3.3 becomes 3.
				textMesh.text = prefix + ((int)(value * tweenStartPercent));
			} else
			{
				textMesh.text = prefix + value.ToString();
			}
		}

		private void Start ()
		{
			if (isTweenOnStart) {
				Tween();
			}
		}

		[EasyEditor.Inspector]
		public void Tween ()
		{
			int value = WorldVariableTracker.GetWorldVariable(variableName).CurrentIntValue;

			tweener.DoPlay((int)(value * tweenStartPercent), value);
			// Removing before adding keeps a single subscription however often Tween runs.
			tweener.onUpdate.RemoveListener(OnUpdateTweenValue);
			tweener.onUpdate.AddListener(OnUpdateTweenValue);
		}

		public void Tween (UnityAction completeCallback)
		{
			tweener.onComplete.RemoveListener(completeCallback);
			tweener.onComplete.AddListener(completeCallback);
			Tween ();
		}

		public void OnUpdateTweenValue (int value)
		{
			textMesh.text = prefix + value.ToString();			
		}
	}
}
