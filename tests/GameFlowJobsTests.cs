/*
 * Exercises the game-flow tasks, adapters and listeners by running them against GraphOwner events,
 * MessageDispatcher messages, world variables and Core GameKit events, then checking what they
 * recorded. Flow builds an owner whose actions all answer one event name, and Listen collects
 * dispatched messages. Fields writes private serialized fields through reflection, and Logged
 * flattens analytics into one string for exact comparison. The class registers itself as a Core
 * GameKit event receiver and collects custom event names in cgkEvents. Several facts advance
 * simulated time with Engine.Run and check state at exact moments, each starting from the
 * Engine.Reset done in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.ootii.Messages;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using GarleLin;
using HutongGames.PlayMaker;
using NodeCanvas.Framework;
using SA.AndroidNative.Firebase;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static DarkTonic.CoreGameKit.WorldVariableTracker;
using static com.ootii.Messages.MessageDispatcher;
using static TrainAction;
using static ParadoxNotion.CompareMethod;
using static ParadoxNotion.OperationMethod;

public class GameFlowJobsTests : ICgkEventReceiver
{
	/// <summary>
	/// xUnit creates a new instance for every fact, so this reset runs before each one and
	/// cgkEvents starts empty.
	/// </summary>
	public GameFlowJobsTests() { Engine.Reset(); }

	/// <summary>
	/// Every action is added to the graph under the same event name, in the order given. Callers
	/// that only need an agent for Execute, or an event recipient, pass a null event and no
	/// actions.
	/// </summary>
	static GraphOwner Flow(string name, string evt, params ActionTask[] actions)
	{
		var owner = new GameObject(name).AddComponent<GraphOwner>();
		foreach (var a in actions) owner.graph.Add(new GraphOwner.EventAction { eventName = evt, action = a });
		return owner;
	}

	/// <summary>
	/// The returned list fills as messages of this type arrive, so it must be registered before
	/// sending; later assertions read Sender, Data and Filter from it.
	/// </summary>
	static List<IMessage> Listen(string type)
	{
		var heard = new List<IMessage>();
		AddListener(type, heard.Add);
		return heard;
	}

	// Sets private serialized fields: name, value, ...
	static T Fields<T>(T o, params object[] fields)
	{
		// Arguments alternate name and value, so the loop steps by two and reads the value at i +
		// 1. GetField on typeof(T) with NonPublic | Instance finds only fields declared on T
		// itself, and T is the argument's static type.
		for (int i = 0; i < fields.Length; i += 2)
			typeof(T).GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, fields[i + 1]);
		return o;
	}

	/// <summary>
	/// Each event becomes key:name=value,... and events are joined by spaces, so an event
	/// HighestWave with parameter Wave 5 reads "HighestWave:Wave=5".
	/// </summary>
	static string Logged() => string.Join(" ", Analytics.loggedEvents.Select(e => e.Key + ":" + string.Join(",", e.Value.Select(p => p.Key + "=" + p.Value))));

	// Hears Core GameKit custom events.
	List<string> cgkEvents = new List<string>();
	/// <summary>
	/// Only the name is recorded; the origin is ignored.
	/// </summary>
	public void ReceiveEvent(string name, Vector3 origin) { cgkEvents.Add(name); }
	/// <summary>
	/// Answering true for every name lets each fired custom event reach ReceiveEvent.
	/// </summary>
	public bool SubscribesToEvent(string name) { return true; }

	[Fact]
	public void SpawnTasksSpawnTrainPlayerAndVfx()
	{
		// The three names registered here are the ones the spawn tasks look up. Each spawned copy
		// carries the "(Clone)" suffix that GameObject.Find searches for.
		var boss = new GameObject("PoolBoss").AddComponent<PoolBoss>();
		foreach (var item in new[] { "Train", "talrotor-container", "grenade-vfx_2" }) {
			var prefab = new GameObject(item);
			prefab.SetActive(false);
			boss.AddItem(item, prefab.transform);
		}
		var point = new GameObject("point").transform;
		point.position = new Vector3(3, 4, 0);
		var parent = new GameObject("parent").transform;
		// All three tasks answer "Begin". The train and the player land on point (3, 4, 0), the
		// player becomes child 0 of parent, and the explosion is expected at the origin.
		Flow("GameFlow", "Begin", new SpawnTrain { trainSpawnPoint = point },
			new SpawnPlayer { parent = parent, playerSpawnPoint = point }, new SpawnExplosionVfx()).SendEvent("Begin");
		Assert.Equal(point.position, GameObject.Find("Train(Clone)").transform.position);
		var player = parent.GetChild(0);
		Assert.Equal("talrotor-container(Clone)", player.name);
		Assert.Equal(point.position, player.position);
		Assert.Equal(Vector3.zero, GameObject.Find("grenade-vfx_2(Clone)").transform.position);
	}

	[Fact]
	public void WaveTasksSetTotalAndAddWave()
	{
		// Wave starts at 2 and add = 1 raises it to 3; the total becomes 7, the last entry of {5,
		// 6, 7}.
		Declare("Wave", 2);
		Declare("TotalNumberOfZombiesPerWave", 0);
		var count = ScriptableObject.CreateInstance<ZomblinTotalCountConfig>();
		count.TotalNumberOfZombiesPerWave = new[] { 5, 6, 7 };
		Flow("GameFlow", "WaveEnd", new SetWorldVariableTotalNumberOfZombiesPerWave { count = count }, new AddWaveCountValue { add = 1 }).SendEvent("WaveEnd");
		Assert.Equal(7, GetWorldVariable("TotalNumberOfZombiesPerWave").CurrentIntValue);
		Assert.Equal(3, GetWorldVariable("Wave").CurrentIntValue);
		// With the total now 7, GreaterThan against 6 holds and against 7 does not.
		var check = new TrainCondition.CheckNumberOfZombies { operation = GreaterThan, zombies = 6 };
		Assert.True(check.Check());
		check.zombies = 7;
		Assert.False(check.Check());
	}

	[Fact]
	public void WorldVariableTasksEachMethod()
	{
		var agent = Flow("GameFlow", null);
		// Coins is declared afresh at 10 on every pass so results don't compound: Set gives 2, 10
		// + 2 = 12, 10 - 2 = 8, 10 * 2 = 20, 10 / 2 = 5.
		foreach (var (op, want) in new[] { (Set, 2), (Add, 12), (Subtract, 8), (Multiply, 20), (Divide, 5) }) {
			var v = Declare("Coins", 10);
			new SetWorldVariableValue { worldVariableName = "Coins", Operation = op, valueA = 2 }.Execute(agent);
			Assert.Equal(want, v.CurrentIntValue);
		}
		// Each pattern lists results for 4, 5 and 6 in turn. GreaterThan gives "TFF" because only
		// 5 > 4 holds, and GreaterOrEqualTo gives "TTF" because 5 >= 5 also holds.
		Declare("Drops", 5);
		// 5 against 4, 5, 6.
		foreach (var (cm, want) in new[] { (EqualTo, "FTF"), (GreaterThan, "TFF"), (LessThan, "FFT"), (GreaterOrEqualTo, "TTF"), (LessOrEqualTo, "FTT") })
			Assert.Equal(want, string.Concat(new[] { 4, 5, 6 }.Select(b => new DropsCondition.CheckWorldVariableValue { worldVariableName = "Drops", comapare = cm, valueA = b }.Check() ? "T" : "F")));
		// With one DropsBullet declared, DropBullet reports Success.
		Declare("DropsBullet", 1);
		Assert.Equal(Status.Success, new DropsAction.DropBullet().Execute(agent));
	}

	[Fact]
	public void EventTasksSendFireAndSwitchAudio()
	{
		// The listener is registered before the flow runs so it hears the dispatched OpenDoor
		// message.
		var heard = Listen("OpenDoor");
		// Registering this instance routes FireCustomEvents to ReceiveEvent, which fills
		// cgkEvents.
		LevelSettings.AddCustomEventReceiver(this, null);
		var flow = Flow("GameFlow", "End", new DispatchMessage { eventName = "OpenDoor", message = "open" },
			new FireCustomEvents { eventName = "Boom" }, new FireCustomEventsAudio { eventName = "Sfx" },
			new PauseMasterAudioMixer(), new DisableMixer { enable = true }, new SetGameOver { isGameOver = true });
		flow.SendEvent("End");
		// The message carries the flow's GameObject as Sender and the task's message string as
		// Data.
		Assert.Same(flow.gameObject, heard[0].Sender);
		Assert.Equal("open", heard[0].Data);
		Assert.Equal(new[] { "Boom" }, cgkEvents);
		Assert.Equal(new[] { "Sfx" }, MasterAudio.firedEvents);
		Assert.True(MasterAudio.mixerPaused && MasterAudio.MixerMuted && LevelSettings.IsGameOver);
		// Unpausing runs outside the event, called directly with the flow as agent.
		new UnPauseMasterAudioMixer().Execute(flow);
		Assert.False(MasterAudio.mixerPaused);
	}

	[Fact]
	public void AnalyticsTasksLogVariablesAndNewBestWaveOnly()
	{
		Declare("GameLength", 12f);
		foreach (var (name, v) in new[] { ("HighestWave", 3), ("NumberOfAmmo", 4), ("NumberOfGrenade", 2), ("Wave", 4) })
			Declare(name, v);
		// The agent has no actions of its own; each task below is run directly by Execute in list
		// order.
		var agent = Flow("GameFlow", null);
		foreach (var t in new ActionTask[] { new FireEventUserDied(), new FireEventUseContinue(), new FireEventUseAds(), new FireEventHighestWave(),
			new FireEventNumberOfAmmo(), new FireEventNumberOfGrenade(), new SaveHighestWave(), new SaveHighestWave() })
			t.Execute(agent);
		// GameLength 12f logs as Time=12 for the three death-related events. The two
		// SaveHighestWave calls add a single HighestWave:Wave=5 entry, while FireEventHighestWave
		// reports the stored 3.
		Assert.Equal("GameLength_userDied:Time=12 GameLength_userDied_UseContinue:Time=12 GameLength_userDied_UseAds:Time=12 HighestWave:Wave=3 " +
			"Number_of_times_user_bought_Ammo:Ammo=4 Number_of_times_user_bought_Grenades:Grenades=2 HighestWave:Wave=5", Logged());
	}

	[Fact]
	public void MessageEventDispatcherForwardsByName()
	{
		// Three owners are named so the forwarding rules can be told apart; d.owner points at own
		// only.
		GraphOwner flow = Flow("GameFlow", null), other = Flow("Other", null), own = Flow("Own", null);
		var d = new GameObject("ui").AddComponent<MessageEventDispatcher>();
		d.owner = own;
		var a = Listen("A");
		d.SendFSMEvent("ToFlow");
		d.SendFSMGlobalEvent("ToAll");
		d.SendFSMEventowner("ToOwn");
		d.gameObject.AddComponent<TrainAdapter>().SendGlobalEvent("Train");
		// SendFSMEvent reaches only the GameFlow owner. SendFSMGlobalEvent and
		// TrainAdapter.SendGlobalEvent reach all three owners, and SendFSMEventowner reaches only
		// own, which gives the per-owner lists in that order.
		Assert.Equal("ToFlow ToAll Train|ToAll Train|ToAll ToOwn Train", string.Join("|", new[] { flow, other, own }.Select(g => string.Join(" ", g.receivedEvents))));
		// The first send carries no data. The second carries "hi", with the dispatcher's
		// GameObject as Sender, read back from a[1].
		d.SendMessageDispathcer("A");
		d.SendMessageDispathcer("A", "hi");
		Assert.Equal(2, a.Count);
		Assert.Same(d.gameObject, a[1].Sender);
		Assert.Equal("hi", a[1].Data);
		// PlayAudioEvent is recorded as a played sound and FireCustomEventSound as a fired event,
		// each in its own list.
		d.PlayAudioEvent("Shot");
		d.FireCustomEventSound("Bang");
		Assert.Equal(new[] { "Shot" }, MasterAudio.playedSounds);
		Assert.Equal(new[] { "Bang" }, MasterAudio.firedEvents);
		Declare("NumberOfAmmo", 3);
		Declare("NumberOfGrenade", 1);
		d.FireEventNumberOfAmmo();
		d.FireEventNumberOfGrenade();
		Assert.Equal("Number_of_times_user_bought_Ammo:Ammo=3 Number_of_times_user_bought_Grenades:Grenades=1", Logged());
	}

	static UnityEvent Record(List<string> calls, string name)
	{
		var e = new UnityEvent();
		e.AddListener(() => calls.Add(name));
		return e;
	}

	/// <summary>
	/// Broadcasts OnApplicationFocus with the given flag through Engine.SendToAll.
	/// </summary>
	static void Focus(bool focus) { Engine.SendToAll("OnApplicationFocus", focus); }

	[Fact]
	public void AndroidHomeButtonPausesOnceAfterGameBeginUntilResumed()
	{
		// ViewAds is kept so it can later be set to 1 to block pausing.
		var ads = Declare("ViewAds", 0);
		var flow = Flow("GameFlow", null);
		var home = new GameObject("home").AddComponent<AndroidHomeButton>();
		var calls = new List<string>();
		foreach (var type in new[] { "OnPause", "OnResume" })
			AddListener(type, m => calls.Add(m.Type));
		home.fsm = flow;
		home.onApplicationFocus = Record(calls, "focus");
		home.onResume = Record(calls, "resume");
		// Before OnGameBegin, a regained focus changes nothing.
		Focus(true);
		Assert.False(flow.isPaused);
		SendMessage("OnGameBegin");
		// Losing focus does not pause; only regaining it does.
		Focus(false);
		Assert.False(flow.isPaused);
		Focus(true);
		// The repeated focus adds nothing: calls holds one OnPause and one focus, time scale is 0
		// and the mixer is paused.
		Focus(true);
		Assert.True(flow.isPaused && MasterAudio.mixerPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { "OnPause", "focus" }, calls);
		// OnHomeResume undoes the pause, restores time scale 1 and appends OnResume, then the
		// onResume event.
		SendMessage("OnHomeResume");
		Assert.False(flow.isPaused || MasterAudio.mixerPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "OnPause", "focus", "OnResume", "resume" }, calls);
		// While ViewAds is 1, and later while the game is over, regaining focus neither pauses nor
		// adds calls.
		ads.SetIntValueIfAllowed(1);
		Focus(true);
		ads.SetIntValueIfAllowed(0);
		LevelSettings.IsGameOver = true;
		Focus(true);
		Assert.False(flow.isPaused);
		LevelSettings.IsGameOver = false;
		// With both conditions cleared, focus pauses again and adds OnPause and focus.
		Focus(true);
		// OnMainMenu clears the pause and the mixer and invokes onResume, but sends no OnResume
		// message, so calls ends with "resume" alone.
		SendMessage("OnMainMenu");
		Assert.False(flow.isPaused || MasterAudio.mixerPaused);
		Assert.Equal("OnPause focus OnResume resume OnPause focus resume", string.Join(" ", calls));
		// After the main menu, focus is ignored until OnGameBegin arrives again.
		Focus(true);
		Assert.False(flow.isPaused);
		SendMessage("OnGameBegin");
		Focus(true);
		Assert.True(flow.isPaused);
	}

	[Fact]
	public void TimerAdapterWritesWholeSecondsToGameLength()
	{
		// GameLength starts at 3 so the reset to 0 on OnStartTimer is visible.
		var length = Declare("GameLength", 3f);
		var timer = new GameObject("timer").AddComponent<TimerAdapter>();
		timer.length = 9;
		SendMessage("OnStartTimer");
		Assert.Equal(0f, length.CurrentFloatValue);
		// After 7.5 s the stop writes 7, dropping the fraction.
		Engine.Run(7.5f);
		SendMessage("OnStopTimer");
		Assert.Equal(7f, length.CurrentFloatValue);
	}

	[Fact]
	public void UpdateInputFieldStatusReachesTextAfterDelay()
	{
		var go = new GameObject("status");
		var text = go.AddComponent<TextMeshProUGUI>();
		// statusField is private, so Fields sets it to the TextMeshProUGUI on the same object.
		var status = Fields(go.AddComponent<InputFieldStatus>(), "statusField", text);
		var calls = new List<string>();
		status.OnStatusChanged = Record(calls, "changed");
		var action = new UpdateInputFieldStatus { message = new FsmString { Value = "Saved" } };
		new Fsm().Enter(action);
		// The action finishes at once; the text is written later.
		Assert.True(action.Finished);
		// The text is still empty after 0.2 s and set by 0.3 s, with OnStatusChanged invoked
		// exactly once.
		Engine.Run(0.2f);
		Assert.Equal("", text.text);
		Engine.Run(0.1f);
		Assert.Equal("Saved", text.text);
		Assert.Single(calls);
	}

	[Fact]
	public void SubmitAndToggleSendTheirNamedMessages()
	{
		var go = new GameObject("form");
		var field = go.AddComponent<TMP_InputField>();
		field.text = "me@x.y";
		// The submit component sends "INPUTFIELD_SUBMIT_" plus its name with the field's text. The
		// toggle sends "TOGGLE_UPDATED_" plus its name with the flag.
		var submit = Fields(go.AddComponent<InputFieldSubmit>(), "name", "email", "inputField", field);
		var toggle = Fields(go.AddComponent<ToggleDispatcher>(), "toggleName", "sound");
		var sent = Listen("INPUTFIELD_SUBMIT_email");
		var on = Listen("TOGGLE_UPDATED_sound");
		var off = Listen("TOGGLE_UPDATED_music");
		submit.Submit();
		toggle.SendToggle(true);
		// The overload with an explicit name sends under "music" instead of the toggleName field.
		toggle.SendToggle("music", false);
		Assert.Equal("me@x.y", sent[0].Data);
		Assert.Equal(true, on[0].Data);
		Assert.Equal(false, off[0].Data);
	}

	[Fact]
	public void WorldVariableChangesReachTheTextListener()
	{
		var coins = Declare("Coins", 5);
		var speed = Declare("Speed", 1f);
		var go = new GameObject("hud");
		// The object stays inactive until all components and their fields are in place, so none of
		// them is enabled before then.
		go.SetActive(false);
		// Only the Coins dispatcher gets isDispatchOnStart set here.
		Fields(go.AddComponent<WorldVariableDispatcher>(), "isDispatchOnStart", true).variableName = "Coins";
		go.AddComponent<WorldVariableDispatcher>().variableName = "Speed";
		TextMeshProUGUI text = go.AddComponent<TextMeshProUGUI>(), tweened = go.AddComponent<TextMeshProUGUI>();
		var listener = Fields(go.AddComponent<WorldVariableListenerTMPProInt>(), "textMesh", text, "prefix", "x", "variableName", "Coins");
		// This listener differs from the first only in isTween, so after the change it still shows
		// x5 while the plain one shows x8.
		Fields(go.AddComponent<WorldVariableListenerTMPProInt>(), "textMesh", tweened, "prefix", "x", "variableName", "Coins", "isTween", true);
		var updates = new List<int>();
		listener.onUpdated = new WorldVariableListenerTMPProInt.UpdatedEvent();
		// Each update adds the old value, then the new one: the start dispatch gives 5, 5 and the
		// change to 8 gives 5, 8.
		listener.onUpdated.AddListener((o, n) => updates.AddRange(new[] { o, n }));
		go.SetActive(true);
		Engine.Step();
		// Listening starts after the first step, so only the changes below are heard. Since
		// floats[0] is the Speed change, the earlier Coins change puts no WORLD_VARIABLE_CHANGED
		// message ahead of it.
		var floats = Listen("WORLD_VARIABLE_CHANGED");
		coins.SetIntValueIfAllowed(8);
		speed.SetFloatValueIfAllowed(2.5f);
		Assert.Equal("x8", text.text);
		Assert.Equal("x5", tweened.text);
		Assert.Equal(new[] { 5, 5, 5, 8 }, updates);
		Assert.Equal("Speed", floats[0].Filter);
		Assert.Equal(2.5f, ((WorldVariableData<float>)floats[0].Data).newValue);
	}

	[Fact]
	public void TurnstileOffOnPauseOnAgainUnlessBroken()
	{
		var go = new GameObject("turnstile");
		var collider = go.AddComponent<BoxCollider2D>();
		var killable = go.AddComponent<Killable>();
		// The turnstile starts with 3 hit points.
		killable.hitPoints = 3;
		go.AddComponent<TurnstileListener>();
		// OnPause disables both the collider and the Killable, and OnResume enables them again.
		SendMessage("OnPause");
		Assert.False(collider.enabled || killable.enabled);
		SendMessage("OnResume");
		Assert.True(collider.enabled && killable.enabled);
		// After dropping to 1 hit point, a pause and resume leave both disabled.
		killable.AddHitPoints(-2);
		SendMessage("OnPause");
		SendMessage("OnResume");
		Assert.False(collider.enabled || killable.enabled);
	}

	[Fact]
	public void SpeechBubbleShowsSpritesUntilStopped()
	{
		var go = new GameObject("bubble");
		var bubble = go.AddComponent<SpeechBubble>();
		bubble.speechbubbles = new List<Sprite> { new Sprite() };
		var shown = bubble.renderer = go.AddComponent<SpriteRenderer>();
		// With delay bounds of 1 and 2, nothing shows at 0.9 s and a sprite is up by 2.1 s.
		bubble.manimumDelayValue = 1;
		bubble.maximumDelayValue = 2;
		SendMessage("StartSpeechBubble");
		Engine.Run(0.9f);
		Assert.Null(shown.sprite);
		Engine.Run(1.2f);
		Assert.Same(bubble.speechbubbles[0], shown.sprite);
		// Clearing the sprite shows that another one is set within the next 2.1 s.
		shown.sprite = null;
		Engine.Run(2.1f);
		Assert.NotNull(shown.sprite);
		// After StopSpeechBubble, no sprite is set for 3 s.
		SendMessage("StopSpeechBubble");
		shown.sprite = null;
		Engine.Run(3f);
		Assert.Null(shown.sprite);
	}
}
