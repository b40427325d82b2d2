/*
 * Fills this transform with pooled rows from PlayFab's "Score" statistic. Spawn does nothing while
 * children exist; otherwise it requests either the global leaderboard, capped at maxResult, or the
 * friend leaderboard. Both requests share one success handler and one failure handler. For each
 * entry, the success handler spawns a row, fills it from the entry's Facebook linked account and
 * stat value, and raises OnSpawnComplete. Despawn returns the rows to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.Events;

namespace GarleLin
{
    public class PlayFabLeaderboardSpawner : MonoBehaviour
    {
        [SerializeField]
        private int maxResult = 20;
        [SerializeField]
        private Transform prefab;
        [SerializeField]
        private SpawnPool pool;
        [SerializeField]
        private GameObject loadingEffect;
        [SerializeField]
        private bool isFriend = false;

        public UnityEvent OnSpawnComplete;

        protected bool IsSpawned
        {
            get { return transform.childCount > 0; }
        }

        /// <summary>
        /// Starts hidden, so the effect shows only after LoadLeaderboard turns it on.
        /// </summary>
        private void Awake()
        {
            loadingEffect.SetActive (false);    
        }

        public void Spawn()
        {
            if (IsSpawned)
                return;
            
            if (isFriend)                
                LoadFriendLeaderboard ();
            else
                LoadLeaderboard ();
        }

        public void Despawn()
        {
            pool.DespawnAll();
        }

        private void LoadLeaderboard()
        {
            // ShowLinkedAccounts is required because the success handler reads each entry's
            // LinkedAccounts to get the Facebook id and name.
            GetLeaderboardRequest request = new GetLeaderboardRequest
            {  
                MaxResultsCount = maxResult,
                StatisticName = "Score",
                ProfileConstraints = new PlayerProfileViewConstraints{
                    ShowLinkedAccounts = true
                }
            };

            PlayFabClientAPI.GetLeaderboard (request, OnGetLeaderboardSuccess, OnGetLeaderboardFailure);

            loadingEffect.SetActive (true);    
        }

        private void LoadFriendLeaderboard()
        {
            // No result count is set on the friend request.
            GetFriendLeaderboardRequest request = new GetFriendLeaderboardRequest
            {  
                StatisticName = "Score",
                ProfileConstraints = new PlayerProfileViewConstraints{
                        ShowLinkedAccounts = true
                }
            };

            PlayFabClientAPI.GetFriendLeaderboard (request, OnGetLeaderboardSuccess, OnGetLeaderboardFailure);
        }

        private void OnGetLeaderboardFailure(PlayFabError error)
        {           
            Debug.Log(error.ErrorMessage);
            loadingEffect.SetActive (false);    
        }

        /// <summary>
        /// Both the global and the friend requests deliver here.
        /// </summary>
        private void OnGetLeaderboardSuccess(GetLeaderboardResult result)
        {
            Debug.Log (result.Leaderboard);
            List<PlayerLeaderboardEntry> list = result.Leaderboard;
            for (int i = 0; i < list.Count; i++)
            {
                Transform t = pool.Spawn (prefab);
                t.parent = transform;

                LeaderboardItem item = GetLeaderboardItem (t);
                // The row's id and name come from the Facebook linked account, so the picture
                // loader receives a Facebook user id. Example: the third entry, with StatValue
                // 1500, shows rank "3" and score "1500".
                LinkedPlatformAccountModel acc = list[i].Profile.LinkedAccounts.Find(x => x.Platform == LoginIdentityProvider.Facebook);
                item.AssignValue (acc.PlatformUserId, acc.Username, (i+1).ToString(), list[i].StatValue.ToString() );
            }

            if (OnSpawnComplete != null)
                OnSpawnComplete.Invoke();

            // The loading effect is hidden after the rows exist and the completion event has
            // fired.
            loadingEffect.SetActive (false);    
        }

        /// <summary>
        /// Checks the row root first, then its descendants.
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
