/*
 * Enables the button only when the input text is exactly characterRequirement characters long and,
 * if needTermsAndCondition is set, the terms toggle is on. Each handler stores its result in a
 * flag and then re-evaluates both flags.
 */
using UnityEngine;

using UnityEngine.UI;

namespace GarleLin
{
	public class FormSubmitButton : MonoBehaviour
	{
		[SerializeField]
		private bool evaluateAtStart;

		[SerializeField]
		private bool needTermsAndCondition;

		[SerializeField]
		private Button button;

		[SerializeField]
		private int characterRequirement;

		[SerializeField]
		private bool inputFieldPassed;

		[SerializeField]
		private bool termsAndConditionPassed;

		private void Start ()
		{
			if (evaluateAtStart) Evaluate ();
		}

		public void OnToggleValueChanged (bool value)
		{
			termsAndConditionPassed = value;
			Evaluate ();
		}

		public void OnInputFieldValueChanged (string text) {
			// The length must match exactly: with a requirement of 6, five or seven characters
			// both fail.
			inputFieldPassed = text.Length == characterRequirement;
			Evaluate ();
		}

		private void Evaluate ()
		{
			bool evalResult = (!needTermsAndCondition) ? inputFieldPassed : (termsAndConditionPassed && inputFieldPassed);

			button.interactable = evalResult;
		}
	}
}
