/*
 * Shows a list of UI elements one after another: each element's in-animation finish event shows
 * the next element, and the last one raises OnCascadeComplete. An empty list raises completion at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using DoozyUI;

namespace GarleLin
{
	public class ListCascadeInMotion : MonoBehaviour
	{
		public UnityEvent OnCascadeComplete;

		[SerializeField]
		private List<GameObject> elements;

		[SerializeField]
		private GameObject target;

		public void CascadeIn (List<GameObject> elements)
		{
			if (elements.Count == 0) {
				if (OnCascadeComplete != null) OnCascadeComplete.Invoke();
				return;
			}
			
			// For A, B, C: A finishing shows B, and B finishing shows C. Clearing the listeners
			// first keeps repeated cascades from stacking.
			for (int i = 0; i < elements.Count - 1; i++) { 
                GetUIElement(elements[i]).onInAnimationsFinish.RemoveAllListeners();
                GameObject nextElement = elements[i + 1];
                GetUIElement(elements[i]).onInAnimationsFinish.AddListener(()
                    => GetUIElement(nextElement).Show(false));
			}

			GetUIElement(elements[elements.Count - 1]).onInAnimationsFinish.RemoveAllListeners();
			GetUIElement(elements[elements.Count - 1]).onInAnimationsFinish.AddListener(() => {
				if (OnCascadeComplete != null) OnCascadeComplete.Invoke();
			});
			// Only the first element is shown directly; the chain of listeners shows the rest.
			GetUIElement(elements[0]).Show(false);
		}

		[EasyEditor.Inspector]
		public void CascadeIn ()
		{
			CascadeIn(elements);
		}

		[EasyEditor.Inspector]
		public void Show ()
		{
			GetUIElement(elements[0]).Show(false);
		}

		[EasyEditor.Inspector]
		public void Populate ()
		{
			elements.Clear ();

			// GetComponentsInChildren includes target's own transform, so target itself becomes
			// the first element.
			Transform[] transforms = target.GetComponentsInChildren<Transform>();
			for (int i = 0; i < transforms.Length; i++) {
				elements.Add (transforms[i].gameObject);
			}
		}

		protected UIElement GetUIElement (GameObject go)
		{
			return go.GetComponentInChildren<UIElement>();
		}
	}
}
