// Stand-in for the PlayFab client's request and result models (PlayFab.ClientModels): the members the scripts read or write.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    /// <summary>
    /// Only two providers exist here, so Facebook's numeric value differs from the real enum's.
    /// </summary>
    public enum LoginIdentityProvider { Unknown, Facebook }

    public class LoginWithFacebookRequest { public string AccessToken; public bool CreateAccount; }
    public class LoginResult { }

    public class StatisticUpdate { public string StatisticName; public int Value; }
    public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
    public class UpdatePlayerStatisticsResult { }

    public class PlayerProfileViewConstraints { public bool ShowLinkedAccounts; }
    public class GetLeaderboardRequest { public int? MaxResultsCount; public string StatisticName; public PlayerProfileViewConstraints ProfileConstraints; }
    public class GetFriendLeaderboardRequest { public string StatisticName; public PlayerProfileViewConstraints ProfileConstraints; }
    public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }

    public class PlayerLeaderboardEntry { public string PlayFabId; public int StatValue; public PlayerProfileModel Profile; }
    public class PlayerProfileModel { public List<LinkedPlatformAccountModel> LinkedAccounts; }
    public class LinkedPlatformAccountModel { public LoginIdentityProvider Platform; public string PlatformUserId; public string Username; }
}
