// Stand-in for the PlayFab client (PlayFab): Facebook sign-in, player statistics and leaderboards kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        static readonly HashSet<string> accounts = new HashSet<string>();
        static readonly HashSet<string> friends = new HashSet<string>();
        // Statistic name -> PlayFab id -> that player's entry.
        static readonly Dictionary<string, Dictionary<string, PlayerLeaderboardEntry>> boards = new Dictionary<string, Dictionary<string, PlayerLeaderboardEntry>>();
        static string playerId;
        static PlayerProfileModel player;
        // Calls answer on a later frame, as a server does.
        static readonly List<Action> pending = new List<Action>();
        static Runner runner;

        class Runner : MonoBehaviour
        {
            void Update()
            {
                Action[] due = pending.ToArray();
                pending.Clear();
                foreach (Action a in due)
                    a();
            }
        }

        static PlayFabClientAPI()
        {
            Engine.Resetting += () => { accounts.Clear(); friends.Clear(); boards.Clear(); pending.Clear(); playerId = null; player = null; };
        }

        static void Later(Action call)
        {
            if (!runner)
                runner = new GameObject("[PlayFab]").AddComponent<Runner>();
            pending.Add(call);
        }

        // Host: another player's entry on a statistic, a friend of the signed-in player or not.
        public static void Seed(string statistic, string facebookId, string name, int value, bool friend)
        {
            PlayerProfileModel profile = new PlayerProfileModel { LinkedAccounts = new List<LinkedPlatformAccountModel> {
                new LinkedPlatformAccountModel { Platform = LoginIdentityProvider.Facebook, PlatformUserId = facebookId, Username = name } } };
            Keep(statistic, "fb" + facebookId, profile, value);
            if (friend)
                friends.Add("fb" + facebookId);
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Later(() => Login(request, resultCallback, errorCallback));
        }

        static void Login(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // Any non-empty token succeeds when CreateAccount is set, and otherwise only one used
            // before; the real service checks the token with Facebook.
            if (string.IsNullOrEmpty(request.AccessToken) || (!request.CreateAccount && !accounts.Contains(request.AccessToken)))
            {
                errorCallback(new PlayFabError { ErrorMessage = "Invalid Facebook access token or no such account" });
                return;
            }
            accounts.Add(request.AccessToken);
            AccessToken fb = AccessToken.CurrentAccessToken;
            string fbId = fb != null && fb.TokenString == request.AccessToken ? fb.UserId : null;
            // Player ids are "fb" plus the Facebook user id, or plus the token when it is not the
            // current access token; real PlayFab ids are generated by the service.
            playerId = "fb" + (fbId ?? request.AccessToken);
            player = new PlayerProfileModel { LinkedAccounts = new List<LinkedPlatformAccountModel> {
                new LinkedPlatformAccountModel { Platform = LoginIdentityProvider.Facebook, PlatformUserId = fbId } } };
            resultCallback(new LoginResult());
        }

        public static bool IsClientLoggedIn()
        {
            return playerId != null;
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Later(() => {
                if (NotLoggedIn(errorCallback))
                    return;
                foreach (StatisticUpdate s in request.Statistics)
                    Keep(s.StatisticName, playerId, player, s.Value);
                resultCallback(new UpdatePlayerStatisticsResult());
            });
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Later(() => { if (!NotLoggedIn(errorCallback)) resultCallback(Board(request.StatisticName, request.ProfileConstraints, false, request.MaxResultsCount ?? 10)); });
        }

        public static void GetFriendLeaderboard(GetFriendLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Later(() => { if (!NotLoggedIn(errorCallback)) resultCallback(Board(request.StatisticName, request.ProfileConstraints, true, int.MaxValue)); });
        }

        static bool NotLoggedIn(Action<PlayFabError> errorCallback)
        {
            if (playerId == null)
                errorCallback(new PlayFabError { ErrorMessage = "Must be logged in to call this method" });
            return playerId == null;
        }

        static void Keep(string statistic, string id, PlayerProfileModel profile, int value)
        {
            if (!boards.ContainsKey(statistic))
                boards[statistic] = new Dictionary<string, PlayerLeaderboardEntry>();
            // Each update replaces the stored value, which the real service does only when the
            // statistic aggregates by last value.
            boards[statistic][id] = new PlayerLeaderboardEntry { PlayFabId = id, Profile = profile, StatValue = value };
        }

        // Highest first; linked accounts only when the constraints ask for them.
        static GetLeaderboardResult Board(string statistic, PlayerProfileViewConstraints show, bool friendsOnly, int max)
        {
            Dictionary<string, PlayerLeaderboardEntry> board;
            boards.TryGetValue(statistic, out board);
            bool linked = show != null && show.ShowLinkedAccounts;
            return new GetLeaderboardResult { Leaderboard = (board ?? new Dictionary<string, PlayerLeaderboardEntry>()).Values
                .Where(e => !friendsOnly || e.PlayFabId == playerId || friends.Contains(e.PlayFabId))
                .OrderByDescending(e => e.StatValue).Take(max)
                .Select(e => new PlayerLeaderboardEntry { PlayFabId = e.PlayFabId, StatValue = e.StatValue,
                    Profile = new PlayerProfileModel { LinkedAccounts = linked ? e.Profile.LinkedAccounts : null } })
                .ToList() };
        }
    }
}
