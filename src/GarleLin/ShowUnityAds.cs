/*
 * NodeCanvas action that shows a Unity Ads placement and reports the outcome to the graph as one
 * of three events. With isShowWhenReady it polls each frame until the placement is ready or
 * timeOut seconds pass. Otherwise it shows the ad only if it is ready now, and fails at once if it
 * is not. Every path ends the action with success, so the event sent is what tells the outcomes
 * apart.
 */
using System.Collections;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace GarleLin
{
	[Category("GarleLin")]
	public class ShowUnityAds : ActionTask<GraphOwner>
	{
		public BBParameter<string> placementId;
		public BBParameter<bool> isShowWhenReady = true;
		public BBParameter<float> timeOut = 10;

		public BBParameter<string> finishedEvent;
		public BBParameter<string> skippedEvent;
        public BBParameter<string> failedEvent;
		
		protected override void OnExecute ()
		{
			if (isShowWhenReady.value) {
				StartCoroutine (CoShowWhenReady ());
				return;
			}

			if (UnityEngine.Advertisements.Advertisement.IsReady(placementId.value))
			{
				var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
				UnityEngine.Advertisements.Advertisement.Show(placementId.value, options);
			} else {
				agent.SendEvent (failedEvent.value);
				EndAction (true);
			}
		}

		private IEnumerator CoShowWhenReady() {
			float elapsed = 0;
			while (!UnityEngine.Advertisements.Advertisement.IsReady(placementId.value)) {
				yield return null;
				// Time is added after each frame's wait; with timeOut 10, failure is sent on the
				// first frame after more than 10 seconds of not being ready.
				elapsed += Time.deltaTime;
				if (elapsed > timeOut.value) {
					agent.SendEvent (failedEvent.value);
					EndAction (true);
					yield break;
				}
			} 

			var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
            UnityEngine.Advertisements.Advertisement.Show(placementId.value, options);
		}

		private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
	    {
	        switch (result)
	        {
	            case UnityEngine.Advertisements.ShowResult.Finished:
	                Debug.Log("The ad was successfully shown.");
					agent.SendEvent (finishedEvent.value);
	                break;
	            case UnityEngine.Advertisements.ShowResult.Skipped:
	                Debug.Log("The ad was skipped before reaching the end.");
					agent.SendEvent (skippedEvent.value);
	                break;
	            case UnityEngine.Advertisements.ShowResult.Failed:
	                Debug.LogError("The ad failed to be shown.");
					agent.SendEvent (failedEvent.value);
	                break;
	        }

			// This runs for every result, so the action ends once the ad call reports back.
			EndAction (true);
	    }
	}
}
