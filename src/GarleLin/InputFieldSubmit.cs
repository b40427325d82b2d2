/*
 * Sends the field's current text as the message INPUTFIELD_SUBMIT_ plus name, with no change of
 * case; for example, name Email gives INPUTFIELD_SUBMIT_Email.
 */
using UnityEngine;
using TMPro;

using com.ootii.Messages;

namespace GarleLin
{
	public class InputFieldSubmit : MonoBehaviour
	{
		[SerializeField]
		private string name;

		[SerializeField]
		private TMP_InputField inputField;

		public void Submit ()
		{
			Debug.Log("Message: INPUTFIELD_SUBMIT_" + name);
			MessageDispatcher.SendMessage(this, "INPUTFIELD_SUBMIT_" + name, inputField.text, 0);
		}
	}
}
