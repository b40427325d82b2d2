/*
 * Logs into PlayFab with the current Facebook access token. The result arrives asynchronously:
 * success sends isSuccessEvent, while failure first fills errorMessage and then sends
 * isFailedEvent. A current Facebook token must exist before this state runs, because its
 * TokenString is read on entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using Facebook.Unity;
using PlayFab.ClientModels;

namespace GarleLin
{
    [ActionCategory ("GarleLin")]
    public class PlayFabLoginWithFacebook : FsmStateAction
    {
        public FsmEvent isSuccessEvent;
        public FsmEvent isFailedEvent;
        public FsmString errorMessage;

        public override void OnEnter()
        {
            // With CreateAccount set to true, PlayFab creates an account when this Facebook
            // identity has none yet.
            LoginWithFacebookRequest request = new LoginWithFacebookRequest
            {     
                AccessToken = AccessToken.CurrentAccessToken.TokenString,
                CreateAccount = true
            };

            PlayFabClientAPI.LoginWithFacebook(
                request, 
                OnLoginSuccess, 
                OnLoginFailure); 
        }

        private void OnLoginSuccess(LoginResult result)
        {
            if (isSuccessEvent != null)
                Fsm.Event (isSuccessEvent);
        }

        private void OnLoginFailure(PlayFabError error)
        {
            // The text always comes from the WWW_ERROR entry, whatever the PlayFab error, and is
            // set before the failure event fires.
            errorMessage.Value = Subscription.SubscriptionResultCode.Instance.GetByCode("WWW_ERROR").message;

            if (isFailedEvent != null)
                Fsm.Event (isFailedEvent);

        }
    }

}
