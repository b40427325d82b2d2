/*
 * Broadcasts a bool as the message TOGGLE_UPDATED_ plus a name; the one-argument overload uses the
 * serialized toggleName.
 */
using UnityEngine;

using com.ootii.Messages;

namespace GarleLin
{
	public class ToggleDispatcher : MonoBehaviour
	{
		[SerializeField]
		private string toggleName;

		public void SendToggle (string toggleName, bool val)
		{
			MessageDispatcher.SendMessage(this, "TOGGLE_UPDATED_" + toggleName, val, 0);
		}

		public void SendToggle (bool val)
		{
			MessageDispatcher.SendMessage(this, "TOGGLE_UPDATED_" + toggleName, val, 0);
		}
	}
}
