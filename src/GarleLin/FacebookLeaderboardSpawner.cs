/*
 * Fills this transform with pooled leaderboard rows built from a Facebook Graph API scores
 * request. Spawn does nothing while any child exists; otherwise it sets the request path and calls
 * FB.API. The result arrives asynchronously in CallBackLoadLeaderboard. For each returned entry it
 * spawns the prefab from the pool, parents it here and fills the row's LeaderboardItem. It then
 * raises OnSpawnComplete. Despawn hands every row back to the pool.
 */
using System.Collections.Generic;
using Facebook.MiniJSON;
using PathologicalGames;
using UnityEngine;
using Facebook.Unity;
using System;
using UnityEngine.Events;

namespace GarleLin
{
    public class FacebookLeaderboardSpawner : MonoBehaviour
    {
        [SerializeField]
        private Transform prefab;
        [SerializeField]
        private SpawnPool pool;
        [SerializeField]
        private GameObject loadingEffect;

        public UnityEvent OnSpawnComplete;

        protected string getLeaderboardString = "app/scores";

        /// <summary>
        /// Rows are parented under this transform, so having children is taken to mean the board is
        /// already built.
        /// </summary>
        protected bool IsSpawned
        {
            get { return transform.childCount > 0; }
        }


        public void Spawn()
        {
            if (IsSpawned)
                return;
            
            // The path is overwritten on every load, so each request sent asks for the score and
            // user fields with the limit expression.
            getLeaderboardString = "app/scores?fields=score,user.limit(20)";
            LoadLeaderboard();
        }

        public void Despawn()
        {
            pool.DespawnAll();
        }


        private void LoadLeaderboard()
        {            
            FB.API(getLeaderboardString, HttpMethod.GET, CallBackLoadLeaderboard);
        }

        private void CallBackLoadLeaderboard(IGraphResult result)
        {
           
            if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
            {
                IDictionary<string, object> dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;

                List<object> data = result.ResultDictionary ["data"] as List<object>;
                // The list index gives the rank. For example, i = 0 becomes "1".
                for (int i = 0; i < data.Count; i++)
                {
                    string score;
                    // If reading the score throws, for example because an entry has no score key,
                    // the row shows "0" and the loop continues.
                    try{
                        score = Convert.ToString((data [i] as Dictionary<string, object>) ["score"]);

                    }catch(Exception e){
                        score = "0";
                    }
                    Dictionary<string, object> user = (data [i] as Dictionary<string, object>) ["user"] as Dictionary<string, object>;
                    string userName = Convert.ToString (user ["name"]);
                    string fbId = Convert.ToString (user ["id"]);

                    Transform t = pool.Spawn (prefab);
                    t.parent = transform;

                    LeaderboardItem item = GetLeaderboardItem (t);
                    item.AssignValue (fbId, userName, (i + 1).ToString (), score);
                }

                if (OnSpawnComplete != null)
                    OnSpawnComplete.Invoke();
                
            } else
            {
                // On an error or a cancel, no rows are spawned and OnSpawnComplete is not raised.
                Debug.Log(result.Error);
            }
        }

        /// <summary>
        /// Checks the row root first and then its descendants, so the component may sit on a child
        /// of the prefab.
        /// </summary>
        protected LeaderboardItem GetLeaderboardItem( Transform t)
        {
            LeaderboardItem item = t.GetComponent<LeaderboardItem>();
            if (item != null)
                return item;
            
            return t.GetComponentInChildren<LeaderboardItem>();
        }

    }
}
