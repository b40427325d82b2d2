/*
 * Exercises the leaderboard spawners, the PlayMaker login and statistics actions, the ad task and
 * a few service adapters against a simulated engine whose clock and pending callbacks advance only
 * through Engine.Step or Engine.Run. Board builds the object tree a scene would hold and fills
 * private fields through reflection before activating the spawner. Network-style replies are
 * canned beforehand, with FB.SetResponse for graph paths and PlayFabClientAPI.Seed for statistics
 * entries, so each assert depends on that setup. The completes counter is the one piece of state
 * the tests share with the spawner, through its OnSpawnComplete event.
 */
using System.Linq;
using System.Reflection;
using DarkTonic.CoreGameKit;
using Facebook.Unity;
using GarleLin;
using HutongGames.PlayMaker;
using NodeCanvas.Framework;
using PathologicalGames;
using PlayFab;
using SIS;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class ServicesJobsTests
{
    /// <summary>
    /// Graph path the Facebook spawner is expected to request; the canned reply only reaches the
    /// spawner when it is registered under exactly this string.
    /// </summary>
    const string Scores = "app/scores?fields=score,user.limit(20)";
    /// <summary>
    /// Counts OnSpawnComplete calls; xUnit builds a new instance for each fact, so it starts at
    /// zero in every test.
    /// </summary>
    int completes;

    /// <summary>
    /// Runs for each fact because of the per-test instance, so every test starts from a reset
    /// engine.
    /// </summary>
    public ServicesJobsTests() { Engine.Reset(); }

    /// <summary>
    /// Reaches private serialized fields as well as public ones; a misspelled field name makes
    /// GetField return null and the SetValue call throw.
    /// </summary>
    static void Set(object o, string field, object v)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, v);
    }

    // A board as a scene holds it: a row prefab kept aside, a pool, a loading effect.
    T Board<T>(GameObject loading) where T : MonoBehaviour
    {
        // The row stays inactive so it acts only as a template for the pool to copy.
        var row = new GameObject("Row");
        row.SetActive(false);
        var item = row.AddComponent<LeaderboardItem>();
        var loader = row.AddComponent<ProfilePictureLoader>();
        Set(loader, "imgPic", row.AddComponent<Image>());
        Set(item, "picLoader", loader);
        // Each text child is named after the LeaderboardItem field it fills, and Row later finds
        // them by the same names in the same order.
        foreach (string f in new[] { "name", "rank", "score" })
        {
            var t = new GameObject(f);
            t.transform.SetParent(row.transform);
            Set(item, f, t.AddComponent<TextMeshProUGUI>());
        }
        var board = new GameObject("Board");
        // The board stays inactive while its fields are set, so Unity defers its Awake and
        // OnEnable until activation, by which time prefab, pool, loading effect and event are all
        // present.
        board.SetActive(false);
        var spawner = board.AddComponent<T>();
        Set(spawner, "prefab", row.transform);
        Set(spawner, "pool", new GameObject("Pool").AddComponent<SpawnPool>());
        Set(spawner, "loadingEffect", loading);
        var done = new UnityEvent();
        done.AddListener(() => completes++);
        Set(spawner, "OnSpawnComplete", done);
        board.SetActive(true);
        return spawner;
    }

    /// <summary>
    /// Joins the name, rank and score texts of the i-th spawned row with spaces, giving strings
    /// such as a name followed by " 1 1500".
    /// </summary>
    static string Row(MonoBehaviour board, int i)
    {
        Transform r = board.transform.GetChild(i);
        return string.Join(" ", new[] { "name", "rank", "score" }.Select(f => r.Find(f).GetComponent<TextMeshProUGUI>().text));
    }

    /// <summary>
    /// The picture lands on the Image of the row itself, which Board gave to the
    /// ProfilePictureLoader as imgPic.
    /// </summary>
    static Sprite Picture(MonoBehaviour board, int i)
    {
        return board.transform.GetChild(i).GetComponent<Image>().sprite;
    }

    /// <summary>
    /// Returns the machine so callers can read its recorded events or enter further actions on it.
    /// </summary>
    static Fsm Enter(FsmStateAction action)
    {
        var fsm = new Fsm();
        fsm.Enter(action);
        return fsm;
    }

    /// <summary>
    /// Gives the session a token and lets the login callback run, so later PlayFab calls in the
    /// test see a logged-in client.
    /// </summary>
    static void SignIn()
    {
        AccessToken.CurrentAccessToken = new AccessToken("tok", "7");
        Enter(new PlayFabLoginWithFacebook { isSuccessEvent = new FsmEvent("in"), errorMessage = new FsmString() });
        Engine.Step();
    }

    [Fact]
    public void FacebookBoardSpawnsRowsWithPicturesOnce()
    {
        // JSON is written with single quotes and swapped to double quotes; the second entry has no
        // score, so its row shows 0, and ranks follow list order, 1 then 2.
        FB.SetResponse(Scores, "{'data':[{'score':1500,'user':{'name':'Ann','id':'11'}},{'user':{'name':'Bob','id':'22'}}]}".Replace('\'', '"'));
        // A picture is registered only for the first user, so the second row keeps a null sprite.
        FB.SetResponse("11/picture?type=square&height=128&width=128", new Texture2D(128, 128));
        var board = Board<FacebookLeaderboardSpawner>(null);
        board.Spawn();
        // The second Spawn must add no rows and must not fire completion again, as the asserts for
        // two rows and one completion show.
        board.Spawn();
        Assert.Equal(2, board.transform.childCount);
        Assert.Equal(new[] { "Ann 1 1500", "Bob 2 0" }, new[] { Row(board, 0), Row(board, 1) });
        Assert.Equal(128, Picture(board, 0).texture.width);
        Assert.Null(Picture(board, 1));
        Assert.Equal(1, completes);
        // Despawn hands every row back to the pool, leaving the board with no children.
        board.Despawn();
        Assert.Equal(0, board.transform.childCount);
    }

    [Fact]
    public void FacebookBoardErrorSpawnsNothing()
    {
        // No reply is registered for the scores path, so the request fails; no rows appear and
        // completion never fires.
        var board = Board<FacebookLeaderboardSpawner>(null);
        board.Spawn();
        Assert.Equal(0, board.transform.childCount);
        Assert.Equal(0, completes);
    }

    [Fact]
    public void PlayFabGlobalBoardShowsTopEntriesWhileLoading()
    {
        // Three entries are seeded; with maxResult 2 the board keeps the two highest scores, 1500
        // ranked 1 and 900 ranked 2, and drops the 100 entry.
        SignIn();
        PlayFabClientAPI.Seed("Score", "11", "Ann", 900, false);
        PlayFabClientAPI.Seed("Score", "22", "Bob", 1500, true);
        PlayFabClientAPI.Seed("Score", "33", "Cy", 100, false);
        var loading = new GameObject("Loading");
        var board = Board<PlayFabLeaderboardSpawner>(loading);
        // The loading object starts active, so the spawner itself must hide it when it is enabled.
        Assert.False(loading.activeSelf);
        Set(board, "maxResult", 2);
        bool loadingAtEnd = false;
        // Captures whether the loading effect is still visible at the moment completion fires,
        // which the test expects to be true, before it is hidden.
        board.OnSpawnComplete.AddListener(() => loadingAtEnd = loading.activeSelf);
        board.Spawn();
        Assert.True(loading.activeSelf);
        Engine.Step();
        Assert.Equal(new[] { "Bob 1 1500", "Ann 2 900" }, new[] { Row(board, 0), Row(board, 1) });
        Assert.Equal(2, board.transform.childCount);
        Assert.True(loadingAtEnd);
        Assert.False(loading.activeSelf);
    }

    [Fact]
    public void PlayFabBoardFailureHidesLoading()
    {
        // No sign-in happens, so after one step the request fails; the loading effect is hidden,
        // no rows appear and completion does not fire.
        var loading = new GameObject("Loading");
        var board = Board<PlayFabLeaderboardSpawner>(loading);
        board.Spawn();
        Engine.Step();
        Assert.False(loading.activeSelf);
        Assert.Equal(0, board.transform.childCount);
        Assert.Equal(0, completes);
    }

    [Fact]
    public void TokenAndLoginEventsFollowTheState()
    {
        // Both checks run once before and once after SignIn, and the machine records their events
        // in order: both false first, then both true.
        var token = new HasFacebookAccessToken { isTrueEvent = new FsmEvent("yes"), isFalseEvent = new FsmEvent("no") };
        var login = new PlayFabIsLoggedIn { isTrueEvent = new FsmEvent("in"), isFalseEvent = new FsmEvent("out") };
        var fsm = Enter(token);
        fsm.Enter(login);
        SignIn();
        fsm.Enter(token);
        fsm.Enter(login);
        Assert.Equal(new[] { "no", "out", "yes", "in" }, fsm.events);
    }

    [Fact]
    public void LoginFailureSetsNetworkErrorMessage()
    {
        // This first token leads to a failed login, which the fail event and the logged-out client
        // confirm.
        AccessToken.CurrentAccessToken = new AccessToken("", "7");
        var login = new PlayFabLoginWithFacebook { isSuccessEvent = new FsmEvent("ok"), isFailedEvent = new FsmEvent("fail"), errorMessage = new FsmString() };
        var fsm = Enter(login);
        // The fail transition runs UpdateInputFieldStatus with the action's errorMessage, which
        // must publish the WWW_ERROR result text on the INPUTFIELD_STATUS_UPDATED message.
        fsm.transitions["fail"] = new UpdateInputFieldStatus { message = login.errorMessage };
        string shown = null;
        com.ootii.Messages.MessageDispatcher.AddListener("INPUTFIELD_STATUS_UPDATED", m => shown = (string)m.Data);
        Engine.Step();
        Assert.Equal(new[] { "fail" }, fsm.events);
        Assert.Equal(Subscription.SubscriptionResultCode.Instance.GetByCode("WWW_ERROR").message, shown);
        Assert.False(PlayFabClientAPI.IsClientLoggedIn());
        AccessToken.CurrentAccessToken = new AccessToken("tok", "7");
        // The same action entered again on a new machine, with a usable token, reports only
        // success.
        fsm = Enter(login);
        Engine.Step();
        Assert.Equal(new[] { "ok" }, fsm.events);
    }

    [Fact]
    public void UpdateStatisticsSubmitsHighScoreToFriendsBoard()
    {
        // With HighScore at 1200, the first update fails because no one is signed in; after SignIn
        // the same action succeeds.
        WorldVariableTracker.Declare("HighScore", 1200);
        var update = new PlayFabUpdateStatistics { isSuccessEvent = new FsmEvent("ok"), isFailedEvent = new FsmEvent("fail") };
        var fsm = Enter(update);
        Engine.Step();
        Assert.Equal(new[] { "fail" }, fsm.events);
        SignIn();
        PlayFabClientAPI.Seed("Score", "22", "Bob", 1500, true);
        PlayFabClientAPI.Seed("Score", "33", "Cy", 1300, false);
        fsm.Enter(update);
        Engine.Step();
        Assert.Equal(new[] { "fail", "ok" }, fsm.events);
        // The friends board lists the entry seeded with true, 1500 ranked 1, then the player's own
        // 1200 ranked 2; the 1300 entry seeded with false is left out despite its higher score,
        // and only the end of the player's row is checked.
        var board = Board<PlayFabLeaderboardSpawner>(new GameObject("Loading"));
        Set(board, "isFriend", true);
        board.Spawn();
        Engine.Step();
        Assert.Equal("Bob 1 1500", Row(board, 0));
        Assert.EndsWith(" 2 1200", Row(board, 1));
        Assert.Equal(2, board.transform.childCount);
    }

    /// <summary>
    /// Runs the task at once on a fresh GraphOwner with a one-second time-out; the returned owner
    /// collects the event names the task sends.
    /// </summary>
    static GraphOwner Ad(string placement, bool wait, out ShowUnityAds ad)
    {
        var owner = new GameObject("Graph").AddComponent<GraphOwner>();
        ad = new ShowUnityAds { placementId = placement, isShowWhenReady = wait, timeOut = 1, finishedEvent = "done", skippedEvent = "skipped", failedEvent = "failed" };
        ad.Execute(owner);
        return owner;
    }

    [Fact]
    public void ReadyAdReportsItsResult()
    {
        // The placement is ready with a skipped result, so the first show reports skipped with
        // task status Success, and the second show, with nothing made ready again, reports failed.
        Advertisement.SetReady("video", ShowResult.Skipped);
        ShowUnityAds ad;
        Assert.Equal(new[] { "skipped" }, Ad("video", false, out ad).receivedEvents);
        Assert.Equal(Status.Success, ad.status);
        Assert.Equal(new[] { "failed" }, Ad("video", false, out ad).receivedEvents);
    }

    [Fact]
    public void WaitingAdShowsWhenReadyOrFailsAfterTimeOut()
    {
        ShowUnityAds ad;
        // Both tasks wait for readiness: after 0.5 s neither has reported; the video placement
        // then becomes ready and one step shows it, while the other placement never becomes ready
        // and fails once 1.1 s have passed its one-second time-out.
        var shown = Ad("video", true, out ad);
        var never = Ad("rewarded", true, out ad);
        Engine.Run(0.5f);
        Assert.Empty(shown.receivedEvents);
        Advertisement.SetReady("video", ShowResult.Finished);
        Engine.Step();
        Assert.Equal(new[] { "done" }, shown.receivedEvents);
        Assert.Empty(never.receivedEvents);
        Engine.Run(0.6f);
        Assert.Equal(new[] { "failed" }, never.receivedEvents);
        // ad refers to the timed-out task, which still ends with status Success.
        Assert.Equal(Status.Success, ad.status);
    }

    [Fact]
    public void SetFundStoresCoins()
    {
        // The Coins world variable of 250 must be written to the coins fund by SetCoinsFund.
        WorldVariableTracker.Declare("Coins", 250);
        new GameObject("Shop").AddComponent<SetFund>().SetCoinsFund();
        Assert.Equal(250, DBManager.GetFunds("coins"));
    }

    [Fact]
    public void UnirateCountsAndReminderResets()
    {
        // Each OnLogEvent adds one to the UniRate count and ResetEventCount zeroes it; logging
        // eventsUntilPrompt events starts a prompt, and RemindLater sets the count back to zero.
        var rate = new GameObject("Rate").AddComponent<UnirateAdapter>();
        rate.OnLogEvent();
        Assert.Equal(1, UniRate.Instance.eventCount);
        rate.ResetEventCount();
        Assert.Equal(0, UniRate.Instance.eventCount);
        for (int i = 0; i < UniRate.Instance.eventsUntilPrompt; i++)
            rate.OnLogEvent();
        Assert.True(UniRate.Instance.isPrompting);
        UniRate.Instance.RemindLater();
        Assert.Equal(0, UniRate.Instance.eventCount);
    }

    [Fact]
    public void AppsFlyerTracksOnlyWhenEnabled()
    {
        // The first initializer keeps the default enable flag, so only the enabled one may call
        // setAppID, exactly once, and trackAppLaunch must be the last call.
        new GameObject("Off").AddComponent<AppsFlyerInitializer>();
        var on = new GameObject("On").AddComponent<AppsFlyerInitializer>();
        on.enableAppsflyer = true;
        on.appID = "com.example.app";
        Engine.Step();
        Assert.Contains("setAppID(com.example.app)", AppsFlyer.calls);
        Assert.Equal("trackAppLaunch()", AppsFlyer.calls[AppsFlyer.calls.Count - 1]);
        Assert.Single(AppsFlyer.calls.FindAll(c => c.StartsWith("setAppID")));
    }
}
