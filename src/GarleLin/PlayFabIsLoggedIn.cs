/*
 * PlayMaker action that branches on whether the PlayFab client API reports a logged-in session. It
 * sends isTrueEvent or isFalseEvent, and skips either one when it is unassigned.
 */
using HutongGames.PlayMaker;
using PlayFab;

namespace GarleLin
{
    [ActionCategory ("GarleLin")]
    public class PlayFabIsLoggedIn : FsmStateAction
    {
        public FsmEvent isTrueEvent;
        public FsmEvent isFalseEvent;

        public override void OnEnter()
        {
            if (PlayFabClientAPI.IsClientLoggedIn ()) {
                if (isTrueEvent != null)                
                    Fsm.Event (isTrueEvent);
                
            } else {
                if (isFalseEvent != null)
                    Fsm.Event (isFalseEvent);
            }
        }
    }
}
