/*
 * Sends the current HighScore world variable to PlayFab as the "Score" statistic, which is the
 * statistic the PlayFab leaderboard spawner reads. Each outcome is logged and then sent as its
 * event when that event is assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.CoreGameKit;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;

namespace GarleLin
{
    [ActionCategory ("GarleLin")]
    public class PlayFabUpdateStatistics : FsmStateAction
    {        
        public FsmEvent isSuccessEvent;
        public FsmEvent isFailedEvent;
        public FsmString errorMessage;

        public override void OnEnter()
        {
            // The value is read once, on entering the state. For example, a HighScore of 1500 is
            // sent as Score 1500.
            int score = WorldVariableTracker.GetWorldVariable ("HighScore").CurrentIntValue;


            UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest{
                Statistics = new List<StatisticUpdate>{
                    new StatisticUpdate{
                            // This name must match the StatisticName used by the leaderboard
                            // requests, or the rows will not reflect this score.
                            StatisticName = "Score", 
                            Value = score
                    }
                }
            };

            PlayFabClientAPI.UpdatePlayerStatistics (request,
                OnUpdatePlayerStatisticsSuccess,
                OnUpdatePlayerStatisticsFailure);
        }

        private void OnUpdatePlayerStatisticsSuccess(UpdatePlayerStatisticsResult result)
        {
            Debug.Log ("Update Statistics Success");
            if (isSuccessEvent != null)
                Fsm.Event (isSuccessEvent);
        }

        private void OnUpdatePlayerStatisticsFailure (PlayFabError error)
        {
            Debug.Log ("Update Statistics Failed");

            if (isFailedEvent != null)
                Fsm.Event (isFailedEvent);
        }
    }
}
