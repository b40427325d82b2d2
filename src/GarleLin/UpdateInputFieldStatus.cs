/*
 * PlayMaker action that sends its message string as INPUTFIELD_STATUS_UPDATED data, which
 * InputFieldStatus displays, then finishes at once without waiting.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using com.ootii.Messages;

namespace GarleLin
{
	[ActionCategory("GarleLin")]
	public class UpdateInputFieldStatus : FsmStateAction 
	{
		public FsmString message;

		public override void OnEnter ()
		{

			UnityEngine.Debug.Log ("UpdateInputfieldStatus");

			MessageDispatcher.SendMessageData("INPUTFIELD_STATUS_UPDATED", message.Value, 0f);
			Finish ();
		}

		public override void OnExit ()
		{
		}
	}
}
