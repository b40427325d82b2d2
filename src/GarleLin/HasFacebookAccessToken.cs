/*
 * PlayMaker action that branches on whether the Facebook SDK holds a current access token, sending
 * isTrueEvent or isFalseEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Facebook.Unity;

namespace GarleLin
{
    [ActionCategory ("GarleLin")]
    public class HasFacebookAccessToken : FsmStateAction
    {
        public FsmEvent isTrueEvent;
        public FsmEvent isFalseEvent;

        public override void OnEnter()
        {
            if (AccessToken.CurrentAccessToken != null) {
                // An unassigned event is skipped, so no transition happens for that outcome.
                if(isTrueEvent != null) 
                    Fsm.Event(isTrueEvent);
            }else{
                if(isFalseEvent != null)
                    Fsm.Event (isFalseEvent);
            }
        }
    }

}
