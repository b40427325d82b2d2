/*
 * Shows a count/limit label for an input field and colors it by whether the text is empty, partly
 * filled or at the limit.
 */
using UnityEngine;
using TMPro;

namespace GarleLin
{
	public class InputFieldCount : MonoBehaviour 
	{
		[SerializeField]
		private TMP_InputField inputField;

		[SerializeField]
		private TextMeshProUGUI textMesh;

		[SerializeField]
		private int characterLimit;

		[SerializeField]
		private int currentCharacterCount;

		[SerializeField]
		private Color equalColor;

		[SerializeField]
		private Color lessThanColor;

		[SerializeField]
		private Color zeroColor;

		private void Start ()
		{
			textMesh.color = zeroColor;
			// The limit is copied from the input field, replacing any value set in the inspector.
			characterLimit = inputField.characterLimit;
		}

		public void OnInputFieldValueChanged (string text)
		{
			currentCharacterCount = text.Length;
			textMesh.text = currentCharacterCount.ToString () + "/" + characterLimit;

			// This test runs first, so a limit of 0 with empty text shows equalColor, not
			// zeroColor.
			if (currentCharacterCount == characterLimit) {
				textMesh.color = equalColor;
				return;
			}

			if (currentCharacterCount == 0) {
				textMesh.color = zeroColor;
			} else {
				textMesh.color = lessThanColor;	
			}
		}
	}
}
