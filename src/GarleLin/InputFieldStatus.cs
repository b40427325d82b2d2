/*
 * While enabled, listens for the INPUTFIELD_STATUS_UPDATED message and, after updatedDelay
 * seconds, writes the message's string data into statusField and raises OnStatusChanged. Each
 * message starts its own coroutine, so several messages arriving within the delay each land in
 * turn.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.Events;

using com.ootii.Messages;

namespace GarleLin
{
	public class InputFieldStatus : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI statusField;

		public UnityEvent OnStatusChanged;

		[SerializeField]
		private float updatedDelay = 0.25f;

		private void Start ()
		{
		}

		void OnEnable ()
		{
			MessageDispatcher.AddListener("INPUTFIELD_STATUS_UPDATED", OnInputFieldStatusUpdated);
		}
		
		void OnDisable ()
		{
			MessageDispatcher.RemoveListener("INPUTFIELD_STATUS_UPDATED", OnInputFieldStatusUpdated, true);
		}

	    void OnDestroy ()
		{
			MessageDispatcher.RemoveListener("INPUTFIELD_STATUS_UPDATED", OnInputFieldStatusUpdated, true);
		}

		private void OnInputFieldStatusUpdated(IMessage msg)
		{
			// The message data must be a string; any other type makes this cast throw.
			StartCoroutine (CoUpdate ((string)msg.Data));
		}

		private IEnumerator CoUpdate (string msg)
		{
			Debug.Log ("CoUpdate: " + msg);
			yield return new WaitForSeconds(updatedDelay);
			statusField.text = msg;

			if (OnStatusChanged != null) OnStatusChanged.Invoke();
		}
	}
}
