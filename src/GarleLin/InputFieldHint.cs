/*
 * Shows this object only while the input text is non-empty, and can hide it at start.
 */
using UnityEngine;

namespace GarleLin
{
	public class InputFieldHint : MonoBehaviour 
	{
		[SerializeField]
		private bool hideAtStart;

		private void Start ()
		{
			if (hideAtStart) gameObject.SetActive(false);
		}

		public void OnInputFieldValueChanged (string text)
		{
			gameObject.SetActive(text.Length > 0);
		}
	}
}
