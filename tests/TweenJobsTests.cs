/*
 * Exercises the DOTween-driven components on the simulated clock, where Engine.Run advances time
 * in seconds, so values mid-tween can be checked against linear progress. The class itself
 * registers as a CoreGameKit custom event receiver and records each event together with the
 * current Pause world variable. Ev-built events count tween starts and ends in the shared starts
 * and ends fields, which every fact checks after its tweens finish. Messages sent through
 * MessageDispatcher drive the train and door listeners, and the pause tests check that tweens
 * freeze and resume with the Pause variable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using DG.Tweening;
using DG.Tweening.Core;
using GarleLin;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.ootii.Messages;
using Xunit;

public class TweenJobsTests : ICgkEventReceiver
{
	/// <summary>
	/// Each entry is the event name followed by the Pause value at that moment, for example
	/// "Pause1".
	/// </summary>
	List<string> heard = new List<string>();
	int starts, ends;

	public TweenJobsTests() { Engine.Reset(); }

	/// <summary>
	/// Accepting every event name lets the receiver record all custom events fired while it is
	/// registered.
	/// </summary>
	public bool SubscribesToEvent(string e) { return true; }
	public void ReceiveEvent(string e, Vector3 o) { heard.Add(e + WorldVariableTracker.GetWorldVariable("Pause").CurrentIntValue); }

	/// <summary>
	/// Only non-public instance fields are found here; a public field name makes GetField return
	/// null and the call throw.
	/// </summary>
	static void Set(object o, string f, object v) { o.GetType().GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v); }

	/// <summary>
	/// After publishing, the clock runs 1.1 s by default, which the asserts following each send
	/// expect to be long enough for the tweens it starts to finish.
	/// </summary>
	static void Send(string type, string data, float t = 1.1f)
	{
		MessageDispatcher.SendMessageData(type, data);
		Engine.Run(t);
	}

	/// <summary>
	/// autoPlay is off, so the animation starts only when a message or a call plays it by its id.
	/// </summary>
	static DOTweenAnimation Anim(GameObject go, string id, Vector3 end)
	{
		var a = go.AddComponent<DOTweenAnimation>();
		a.id = id; a.animationType = DOTweenAnimationType.LocalMove; a.endValueV3 = end; a.autoPlay = false;
		return a;
	}

	UnityEvent Ev(bool start)
	{
		var e = new UnityEvent();
		e.AddListener(() => { if (start) starts++; else ends++; });
		return e;
	}

	/// <summary>
	/// A one-second tweener whose onUpdate event passes each intermediate integer to its listeners.
	/// </summary>
	DOTweenAnimateInt Counter(GameObject go)
	{
		var a = go.AddComponent<DOTweenAnimateInt>();
		a.duration = 1; a.onStart = Ev(true); a.onComplete = Ev(false); a.onUpdate = new DOTweenAnimateInt.UpdateIntEvent();
		return a;
	}

	[Fact]
	public void AnimateIntCountsUpToToAndBackInReverse()
	{
		var a = Counter(new GameObject("n"));
		var seen = new List<int>();
		a.onUpdate.AddListener(seen.Add);
		// Counting from 0 to 10 over one second reports 5 about halfway and ends on exactly 10.
		a.DoPlay(0, 10);
		Engine.Run(1.1f);
		Assert.Contains(5, seen);
		Assert.Equal(10, seen.Last());
		Assert.Equal(new[] { 1, 1 }, new[] { starts, ends });
		a.playInReverse = true; seen.Clear();
		// With playInReverse the same call counts down, so the first value is 9 or 10 and the last
		// is 0.
		a.DoPlay(0, 10);
		Engine.Run(1.1f);
		Assert.True(seen[0] >= 9 && seen.Last() == 0);
		Assert.Equal(2, ends);
	}

	[Fact]
	public void LocalMoveGoesToToOrByToWhenRelative()
	{
		// The parent sits at x = 5, so local moves of the child show up shifted by 5 in world
		// space.
		var parent = new GameObject("p"); parent.transform.position = new Vector3(5, 0, 0);
		var t = new GameObject("t"); t.transform.SetParent(parent.transform, false);
		var m = new GameObject("m").AddComponent<DOTweenTransformLocalMove>();
		m.target = t; m.to = new Vector3(1, 2, 0); m.duration = 1;
		m.OnStart = Ev(true); m.OnComplete = Ev(false);
		m.DoPlay();
		Engine.Run(0.5f);
		// Halfway through a linear move from the origin to (1, 2, 0) the child is at (0.5, 1, 0);
		// at the end it is at world (6, 2, 0), that is parent 5 plus local 1.
		Assert.Equal(new Vector3(0.5f, 1, 0), t.transform.localPosition);
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(6, 2, 0), t.transform.position);
		// Relative with snapping, the move adds (3, 0, 0) to (1, 2, 0): at 0.4 s x is 1 + 0.4 × 3
		// = 2.2, snapped to 2, and it ends at (4, 2, 0).
		m.setRelative = true; m.snapping = true; m.to = new Vector3(3, 0, 0);
		m.DoPlay();
		Engine.Run(0.4f);
		Assert.Equal(new Vector3(2, 2, 0), t.transform.localPosition);
		Engine.Run(0.7f);
		Assert.Equal(new Vector3(4, 2, 0), t.transform.localPosition);
		Assert.Equal(new[] { 2, 2 }, new[] { starts, ends });
	}

	[Fact]
	public void PunchScaleShakesAndSettlesBack()
	{
		var t = new GameObject("t");
		var p = new GameObject("p").AddComponent<DOTweenTransformPunchScale>();
		// target is private and is set through reflection; a punch of (1, 1, 0) over one second
		// must swing x above 1.5 and below 0.5 within the 55 steps, then end exactly at scale one.
		Set(p, "target", t); p.punch = new Vector3(1, 1, 0); p.duration = 1;
		p.onStart = Ev(true); p.onComplete = Ev(false);
		p.DoPlay();
		float max = 1, min = 1;
		for (int i = 0; i < 55; i++) {
			Engine.Step();
			float x = t.transform.localScale.x;
			max = Mathf.Max(max, x); min = Mathf.Min(min, x);
		}
		Assert.True(max > 1.5f && min < 0.5f);
		Assert.Equal(Vector3.one, t.transform.localScale);
		Assert.Equal(new[] { 1, 1 }, new[] { starts, ends });
	}

	[Fact]
	public void ResultIntCountsUpAndCallsBackOncePerEnd()
	{
		// Score is 200 and tweenStartPercent is 0.5, so enabling shows "x100"; the tween then runs
		// from 100 to 200, showing "x150" at 0.5 s.
		WorldVariableTracker.Declare("Score", 200);
		// The object stays inactive until all fields are set, so Awake and OnEnable see them.
		var go = new GameObject("r"); go.SetActive(false);
		var text = go.AddComponent<TextMeshProUGUI>();
		var r = go.AddComponent<WorldVariableResultInt>();
		Set(r, "variableName", "Score"); Set(r, "textMesh", text); Set(r, "prefix", "x");
		Set(r, "isTween", true); Set(r, "tweenStartPercent", 0.5f); Set(r, "tweener", Counter(go));
		go.SetActive(true);
		Assert.Equal("x100", text.text);
		int calls = 0;
		UnityAction done = () => calls++;
		r.Tween(done);
		Engine.Run(0.5f);
		Assert.Equal("x150", text.text);
		Engine.Run(0.6f);
		Assert.Equal("x200", text.text);
		r.Tween(done);
		Engine.Run(1.1f);
		// The callback passed to Tween runs once each time a tween ends, so two tweens make two
		// calls.
		Assert.Equal(2, calls);
	}

	[Fact]
	public void TrainDoorsFollowWaveFlagsPauseAndDespawn()
	{
		// The PoolBoss must exist so that despawning can put the train back under it.
		var boss = new GameObject("PoolBoss").AddComponent<PoolBoss>();
		var pause = WorldVariableTracker.Declare("Pause", 0);
		var train = new GameObject("train");
		var waves = train.AddComponent<ZombieWaveInitializer>();
		// The wave config decides which doors an OpenDoor message opens; here only the first
		// door's animation runs.
		var config = ScriptableObject.CreateInstance<WaveConfig>(); config.firstDoor = true;
		waves.wavesconfig = new List<WaveConfig> { config }; waves.waveObject = new List<WaveTriggeredSpawnerListener> { null };
		Anim(train, "Arrive", new Vector3(0, -3, 0));
		var tl = train.AddComponent<TrainListener>();
		GameObject d1 = new GameObject("d1"), d2 = new GameObject("d2");
		tl.firstDoor = new[] { Anim(d1, "OpenDoor", Vector3.one) }; Anim(d1, "CloseDoor", Vector3.zero);
		tl.secondDoor = new[] { Anim(d2, "OpenDoor", Vector3.one) };
		Send("DoorAnimation", "OpenDoor");
		Assert.Equal(new[] { 1f, 0f }, new[] { d1.transform.localPosition.x, d2.transform.localPosition.x });
		Assert.Contains("UubusinNatinTo", MasterAudio.firedEvents);
		// Closing runs for 0.5 s, then Pause freezes the door near x = 0.5, and it stays there
		// through a full second until the pause ends; 0.6 s more brings it to zero.
		Send("DoorAnimation", "CloseDoor", 0.5f);
		pause.SetIntValueIfAllowed(1); LevelSettings.FireCustomEvent("Pause", null);
		float x = d1.transform.localPosition.x;
		Engine.Run(1);
		Assert.True(x > 0.4f && x == d1.transform.localPosition.x);
		pause.SetIntValueIfAllowed(0); LevelSettings.FireCustomEvent("Pause", null);
		Engine.Run(0.6f);
		Assert.Equal(Vector3.zero, d1.transform.localPosition);
		config.firstDoor = false; config.secondDoor = true;
		// After OnSpawned with the config switched to secondDoor, only the second door opens.
		tl.OnSpawned();
		Send("DoorAnimation", "OpenDoor");
		Assert.Equal(new[] { 0f, 1f }, new[] { d1.transform.localPosition.x, d2.transform.localPosition.x });
		var first = ScriptableObject.CreateInstance<WaveConfig>(); first.firstDoor = true;
		waves.wavesconfig.Add(first); waves.waveObject.Add(null);
		// After another OnSpawned, with a second config that sets firstDoor, the first door opens
		// too, and the second stays open from before.
		tl.OnSpawned();
		Send("DoorAnimation", "OpenDoor");
		Assert.Equal(new[] { 1f, 1f }, new[] { d1.transform.localPosition.x, d2.transform.localPosition.x });
		// PlayAnimation plays the train's own Arrive animation by id.
		Send("PlayAnimation", "Arrive");
		Assert.Equal(new Vector3(0, -3, 0), train.transform.localPosition);
		tl.DespawnThisTrain();
		// Despawning deactivates the train and moves it under the PoolBoss.
		Assert.True(!train.activeSelf && train.transform.parent == boss.transform);
	}

	[Fact]
	public void PauseAndResume()
	{
		WorldVariableTracker.Declare("Pause", 0);
		// Registers this class so that the Pause event fired by the listener lands in heard.
		LevelSettings.AddCustomEventReceiver(this, null);
		var up = new Vector3(0, 10, 0);
		var popup = new GameObject("p"); popup.transform.localPosition = up;
		var pl = new GameObject("pl").AddComponent<PauseListener>();
		pl.pausePopup = Anim(popup, "Show", Vector3.zero); Anim(popup, "Hide", up);
		pl.pause = new GameObject("b").AddComponent<Button>(); pl.worldVariableName = "Pause";
		// Pause sets game over, disables the pause button, plays Show to bring the popup to the
		// origin and fires Pause with the variable at 1; Resume undoes each step and fires Pause
		// with 0.
		pl.Pause();
		Engine.Run(1.1f);
		Assert.True(LevelSettings.IsGameOver && !pl.pause.interactable);
		Assert.Equal(Vector3.zero, popup.transform.localPosition);
		pl.Resume();
		Engine.Run(1.1f);
		Assert.True(!LevelSettings.IsGameOver && pl.pause.interactable);
		Assert.Equal(up, popup.transform.localPosition);
		Assert.Equal(new[] { "Pause1", "Pause0" }, heard);
	}
}
