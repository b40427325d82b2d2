/*
 * Drives the gameplay components through PoolBoss prefabs, MessageDispatcher messages and
 * EasyTouch gestures: wave spawning, zombie path walking, touch shooting, turnstile attacks and
 * the weapon buttons. The constructor resets the Engine and creates the PoolBoss that Prefab
 * registers every inactive prefab into, so prefabs must be built before Spawn asks for them. Path,
 * Zombie, Wc and AtTurnstile compose those prefabs into a zombie with door paths, wave spawners
 * and a turnstile, while Player sets up the camera, the shooter and the damage effects. Time moves
 * only through Engine.Run and Engine.Step, so positions and timers are checked at exact simulated
 * seconds.
 */
using System.Collections.Generic;
using com.ootii.Messages;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using HedgehogTeam.EasyTouch;
using NodeCanvas.Framework;
using PathologicalGames;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayJobsTests
{
	/// <summary>
	/// Created per fact in the constructor; Prefab registers items into it.
	/// </summary>
	readonly PoolBoss boss;
	/// <summary>
	/// Assigned by Player and read by the shooting facts; it stays null in facts that never call
	/// Player.
	/// </summary>
	DamageEffectListener fx;

	public GameplayJobsTests()
	{
		Engine.Reset();
		boss = new GameObject("PoolBoss").AddComponent<PoolBoss>();
	}

	static void Declare(string name, int value) { WorldVariableTracker.Declare(name, value); }
	static int Get(string name) { return WorldVariableTracker.GetWorldVariable(name).CurrentIntValue; }
	/// <summary>
	/// Builds a touch at screen position (x, y), optionally naming the object the touch picked.
	/// </summary>
	static Gesture G(float x, float y, GameObject picked = null) { return new Gesture { position = new Vector2(x, y), pickedObject = picked }; }
	/// <summary>
	/// Spawns at the origin with no rotation, so positions checked later come only from movement.
	/// </summary>
	static Transform Spawn(string item) { return PoolBoss.SpawnInPool(item, Vector3.zero, Quaternion.identity); }

	/// <summary>
	/// Inactive from the start, which keeps prefabs and effect objects hidden until they are
	/// spawned or shown.
	/// </summary>
	static GameObject Off(string name = "") { var g = new GameObject(name); g.SetActive(false); return g; }

	// An inactive prefab registered in PoolBoss.
	Transform Prefab(string name, params System.Type[] types)
	{
		var g = Off(name);
		foreach (var t in types) g.AddComponent(t);
		// Registered under its own name, which Spawn later uses as the item name.
		boss.AddItem(name, g.transform);
		return g.transform;
	}

	// Path prefab: x 0 to 10.
	Transform Path(string name)
	{
		var p = Prefab(name, typeof(PathManager));
		// Runs for x = 0 and x = 10 only, giving two waypoints as children of the PathManager
		// object.
		for (int x = 0; x <= 10; x += 10) {
			var w = new GameObject().transform;
			w.SetParent(p);
			w.localPosition = new Vector3(x, 0, 0);
		}
		return p;
	}

	// Zombie prefab: all doors walk pathA, one door pathB.
	void Zombie(int hitPoints = 1)
	{
		var z = Prefab("zombie", typeof(Killable), typeof(BoxCollider2D), typeof(EventSounds), typeof(ZombiePathListener), typeof(Zombie), typeof(PathSwitcher), typeof(splineMove));
		var body = new GameObject("body");
		body.AddComponent<SpriteRenderer>();
		// body carries both the SpriteRenderer and the Animator and is parented under the zombie,
		// where GetComponentInChildren finds them.
		body.AddComponent<Animator>().transform.SetParent(z);
		var ps = z.GetComponent<PathSwitcher>();
		var zb = z.GetComponent<Zombie>();
		ps.move = z.GetComponent<splineMove>();
		ps.allDoorsPath = new List<Transform> { Path("pathA") };
		// Both door fields share one list, so either single door yields pathB, while pathA serves
		// both doors.
		ps.firstDoorPath = ps.secondDoorPath = new List<Transform> { Path("pathB") };
		// The path listener and the Zombie share this one PathSwitcher.
		z.GetComponent<ZombiePathListener>().pathswither = zb.pathswither = ps;
		(zb.killable = z.GetComponent<Killable>()).hitPoints = hitPoints;
	}

	RotateListener Player()
	{
		// A camera tagged MainCamera exists before the shooter starts.
		new GameObject("cam") { tag = "MainCamera" }.AddComponent<Camera>();
		var rl = new GameObject("player").AddComponent<RotateListener>();
		// Grenades are checked as children of this transform.
		rl.poolboss = new GameObject().transform;
		// The child Animator records the triggers that the shooting facts assert.
		new GameObject().AddComponent<Animator>().transform.SetParent(rl.transform);
		fx = new GameObject().AddComponent<DamageEffectListener>();
		fx.effect = Off(); fx.noammo = Off(); fx.nogrenade = Off();
		// One step lets the new components start before the first touch.
		Engine.Step();
		return rl;
	}

	static ZombieConfig Zc(int health, float speed)
	{
		var c = ScriptableObject.CreateInstance<ZombieConfig>();
		c.health = health; c.moveSpeed = speed;
		c.sprite = new Sprite(); c.animator = new RuntimeAnimatorController();
		return c;
	}

	// A wave config and its prefab: a spawner doing a round per zombie config on SpawnZombie.
	WaveConfig Wc(string name, float after, params ZombieConfig[] zombies)
	{
		var c = ScriptableObject.CreateInstance<WaveConfig>();
		// bothDoor is set on every wave config; the first spawned zombie reports it through
		// ZombiePathListener.bothDoor.
		c.name = name; c.spawnafter = after; c.bothDoor = true;
		c.zombie = new List<ZombieConfig>(zombies);
		var p = Prefab(name, typeof(TriggeredSpawner), typeof(WaveTriggeredSpawnerListener));
		var l = p.GetComponent<WaveTriggeredSpawnerListener>();
		l.zombies = new List<ZombieConfig>();
		var s = p.GetComponent<TriggeredSpawner>();
		s.listener = l;
		// One round per zombie config, 0.5 s apart, each spawning the zombie item when SpawnZombie
		// fires.
		s.wave = new TriggeredWaveSpecifics { customEventName = "SpawnZombie", itemName = "zombie", rounds = zombies.Length, interval = 0.5f };
		return c;
	}

	[Fact]
	public void Waves_RunInTurn_StyleZombies()
	{
		// Wave 1 with waveId "wave" selects train1, matching how GetWaveConfig maps "wave19" to
		// train19.
		Declare("Wave", 1);
		Zombie();
		var flow = new GameObject("GameFlow").AddComponent<GraphOwner>();
		var cfg = ScriptableObject.CreateInstance<GameWavesConfig>();
		new GameObject().AddComponent<GameZombieWaves>().cofig = cfg;
		ZombieConfig a = Zc(3, 2), b = Zc(5, 4);
		cfg.train1 = new List<WaveConfig> { Wc("w1", 1, a, b), Wc("w2", 2, a) };
		var train = Prefab("train", typeof(ZombieWaveInitializer)).GetComponent<ZombieWaveInitializer>();
		train.waveId = "wave";
		train.door1SpawnPoint = train.door2SpawnPoint = new GameObject().transform;
		train.wavesconfig = new List<WaveConfig>();
		train.waveObject = new List<WaveTriggeredSpawnerListener>();
		var waves = Spawn("train").GetComponent<ZombieWaveInitializer>().waveObject;
		// Each wave object starts inactive after the train spawns.
		Assert.False(waves[0].gameObject.activeSelf);
		MessageDispatcher.SendMessage("StartWave");
		// w1 waits 1 s, so nothing has started at 0.9 s and WaveStarted arrives by 1.1 s.
		Engine.Run(0.9f);
		Assert.Empty(flow.receivedEvents);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "WaveStarted" }, flow.receivedEvents);
		var z = Object.FindObjectsOfType<Killable>()[0];
		// The first zombie takes config a: its sprite, speed 2 and 3 hit points.
		Assert.Same(a.sprite, z.GetComponentInChildren<SpriteRenderer>().sprite);
		Assert.Equal(2f, z.GetComponent<splineMove>().speed);
		Assert.Equal(3, z.CurrentHitPoints);
		Assert.True(z.GetComponent<ZombiePathListener>().bothDoor);
		// 0.5 s later, the second round uses config b, with its animator and 5 hit points.
		Engine.Run(0.6f);
		z = Object.FindObjectsOfType<Killable>()[1];
		Assert.Same(b.animator, z.GetComponentInChildren<Animator>().runtimeAnimatorController);
		Assert.Equal(5, z.CurrentHitPoints);
		// Both wave objects are inactive again, and the firing of "DumadamiSila" is recorded.
		Assert.False(waves[0].gameObject.activeSelf || waves[1].gameObject.activeSelf);
		Assert.Contains("DumadamiSila", MasterAudio.firedEvents);
		// w2 waits 2 s, so a second WaveStarted follows by 2.1 s.
		Engine.Run(2.1f);
		Assert.Equal(2, flow.receivedEvents.Count);
		// Spawning w2 again hands back the same inactive instance the train created.
		Assert.Same(waves[1].transform, Spawn("w2"));
	}

	[Fact]
	public void Paths_Chosen_Walked_Paused()
	{
		Zombie();
		var z = Spawn("zombie");
		var zp = z.GetComponent<ZombiePathListener>();
		// With both door flags set but bothDoor false, CheckDoor registers no path.
		zp.firstDoor = zp.secondDoor = true;
		zp.CheckDoor();
		Assert.Empty(WaypointManager.Paths);
		zp.bothDoor = true;
		z.GetComponent<splineMove>().speed = 5;
		zp.CheckDoor();
		// A second CheckDoor adds neither a path nor a PathManager, leaving pathA and a single
		// instance.
		zp.CheckDoor();
		Assert.Equal(new[] { "pathA" }, WaypointManager.Paths.Keys);
		Assert.Single(Object.FindObjectsOfType<PathManager>());
		Engine.Run(1);
		// At 5 units/s along x from 0, one second reaches x = 5.
		Assert.Equal(5f, z.position.x, 3);
		MessageDispatcher.SendMessage("OnPause");
		// While paused, the zombie holds at 5; after resuming, 0.4 s adds 2 to reach 7.
		Engine.Run(1);
		Assert.Equal(5f, z.position.x, 3);
		MessageDispatcher.SendMessage("OnResume");
		Engine.Run(0.4f);
		Assert.Equal(7f, z.position.x, 3);
		MessageDispatcher.SendMessage("OnPause");
		LevelSettings.IsGameOver = true;
		// With the game over, a direct Resume does not restart the walk.
		z.GetComponent<splineMove>().Resume();
		Engine.Run(0.4f);
		Assert.Equal(7f, z.position.x, 3);
	}

	[Fact]
	public void Shooting_Bullet_NoAmmo()
	{
		Declare("PlayerBullets", 1);
		// The bullet is taken from a SpawnPool named LookAt, and its Despawner removes it after 1
		// s.
		var pool = new GameObject("LookAt pool").AddComponent<SpawnPool>();
		pool.poolName = "LookAt";
		var bullet = Off("bullet");
		pool.prefabs.Add(bullet.transform);
		bullet.AddComponent<Despawner>().despawnDelay = 1;
		var rl = Player();
		// One touch spawns the bullet at (1, 2, 0), turns the player, fires the Shot trigger and
		// spends the only bullet.
		EasyTouch.RaiseTouchUp(G(732, 1344));
		var shot = pool.transform.GetChild(0);
		Assert.True(shot.gameObject.activeSelf);
		Assert.True(shot.position == new Vector3(1, 2, 0));
		Assert.True(rl.transform.rotation != Quaternion.identity);
		Assert.Equal(new[] { "Shot" }, rl.GetComponentInChildren<Animator>().triggers);
		Assert.Equal(0, Get("PlayerBullets"));
		Engine.Run(1.1f);
		Assert.False(shot.gameObject.activeSelf);
		// With no bullets left, a touch shows noammo and fires OutOfAmmo.
		EasyTouch.RaiseTouchUp(G(0, 0));
		Assert.True(fx.noammo.activeSelf);
		Assert.Equal(new[] { "OutOfAmmo" }, MasterAudio.firedEvents);
	}

	[Fact]
	public void Shooting_Grenade_NoGrenade_GameOver()
	{
		Declare("Grenade", 1);
		Declare("PlayerBullets", 3);
		Prefab("grenade");
		var rl = Player();
		// isBullet false switches the shooter to grenades.
		rl.isBullet = false;
		EasyTouch.RaiseTouchUp(G(540, 960));
		// The grenade spawns as a child of the player's poolboss transform, and the count drops
		// from 1 to 0.
		Assert.True(rl.poolboss.GetChild(0).gameObject.activeSelf);
		Assert.Equal(0, Get("Grenade"));
		EasyTouch.RaiseTouchUp(G(540, 960));
		Assert.True(fx.nogrenade.activeSelf);
		// The throw fired EtoSaInyo and the empty throw fired OutOfGrenade, in that order.
		Assert.Equal(new[] { "EtoSaInyo", "OutOfGrenade" }, MasterAudio.firedEvents);
		MessageDispatcher.SendMessage("OnTakingDamage");
		Assert.True(fx.effect.activeSelf);
		// Half a second later, both the damage effect and the nogrenade notice are hidden.
		Engine.Run(0.5f);
		Assert.False(fx.effect.activeSelf || fx.nogrenade.activeSelf);
		LevelSettings.IsGameOver = true;
		rl.isBullet = true;
		// After game over, a bullet touch spends nothing, so the count stays 3.
		EasyTouch.RaiseTouchUp(G(540, 960));
		Assert.Equal(3, Get("PlayerBullets"));
	}

	[Fact]
	public void Zombies_TouchHurtsPickedOnly_Pause_DespawnAll()
	{
		Declare("PlayerBullets", 1);
		Declare("Grenade", 0);
		Declare("TotalNumberOfZombiesPerWave", 5);
		var rl = Player();
		Zombie(3);
		Killable a = Spawn("zombie").GetComponent<Killable>(), b = Spawn("zombie").GetComponent<Killable>();
		// Only the picked zombie loses a hit point, going from 3 to 2.
		EasyTouch.RaiseTouchStart(G(0, 0, a.gameObject));
		Assert.Equal(2, a.CurrentHitPoints);
		Assert.Equal(3, b.CurrentHitPoints);
		rl.isBullet = false;
		// In grenade mode with no grenades, the touch hurts nothing and logs no error.
		EasyTouch.RaiseTouchStart(G(0, 0, a.gameObject));
		Assert.Equal(2, a.CurrentHitPoints);
		Assert.Empty(Debug.errors);
		var c = a.GetComponent<Collider2D>();
		// OnPause disables the zombie's collider and Killable; OnResume enables them.
		MessageDispatcher.SendMessage("OnPause");
		Assert.False(c.enabled || a.enabled);
		MessageDispatcher.SendMessage("OnResume");
		Assert.True(c.enabled && a.enabled);
		MessageDispatcher.SendMessage("DespawnAllZombie");
		// After two DespawnAllZombie messages, both zombies are inactive and the total falls from
		// 5 to 3.
		MessageDispatcher.SendMessage("DespawnAllZombie");
		Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
		Assert.Equal(3, Get("TotalNumberOfZombiesPerWave"));
	}

	// A zombie walking pathA at 5 units/s; a turnstile with 2 hit points.
	Zombie AtTurnstile(out Collider2D col)
	{
		Zombie();
		var z = Spawn("zombie").GetComponent<Zombie>();
		z.pathswither.move.speed = 5;
		// Starts walking pathA at once.
		z.pathswither.AllDoordsPath(0);
		// The tag marks the object as a turnstile.
		var ts = new GameObject("turnstile") { tag = "turnstile" };
		var l = ts.AddComponent<TurnstileKillableListener>();
		l.killable = ts.AddComponent<Killable>();
		l.killable.hitPoints = 2;
		// The listener is linked to its Killable both ways.
		l.killable.listener = l;
		col = l.collider = ts.AddComponent<BoxCollider2D>();
		l.sprite = ts.AddComponent<SpriteRenderer>();
		l.destroySprite = CoreGameKitJobsTests.NewSprite();
		return z;
	}

	/// <summary>
	/// Calls OnTriggerStay2D the given number of times, as frames of contact would.
	/// </summary>
	static void Stay(Zombie z, Collider2D col, int times) { for (int i = 0; i < times; i++) z.OnTriggerStay2D(col); }

	[Fact]
	public void Zombies_TurnstileLoop()
	{
		var z = AtTurnstile(out Collider2D col);
		var hp = col.GetComponent<Killable>();
		// Stays while paused, and later while the game is over, leave the turnstile untouched.
		MessageDispatcher.SendMessage("OnPause");
		Stay(z, col, 5);
		MessageDispatcher.SendMessage("OnResume");
		LevelSettings.IsGameOver = true;
		Stay(z, col, 5);
		LevelSettings.IsGameOver = false;
		// Only stays after OnTriggerEnter2D count toward an attack.
		z.OnTriggerEnter2D(col);
		Stay(z, col, 10);
		// After 2.9 s the turnstile still has 2 hit points. By 3.1 s it has 1, its collider and
		// Killable are off, and the destroy sprite is shown.
		Engine.Run(2.9f);
		Assert.Equal(2, hp.CurrentHitPoints);
		Engine.Run(0.2f);
		var l = col.GetComponent<TurnstileKillableListener>();
		Assert.True(!col.enabled && !hp.enabled && l.sprite.sprite == l.destroySprite && hp.CurrentHitPoints == 1);
		// Counting stays from the enter, 19 leave the zombie at x = 0 and the 20th sets it moving:
		// 0.2 s at 5 units/s gives x = 1, then x = 2.
		Stay(z, col, 9);
		Engine.Run(0.2f);
		Assert.Equal(0f, z.transform.position.x, 3);
		Stay(z, col, 1);
		Engine.Run(0.2f);
		Assert.Equal(1f, z.transform.position.x, 3);
		Stay(z, col, 1);
		Engine.Run(0.2f);
		Assert.Equal(2f, z.transform.position.x, 3);
		// From x = 2, two 0.2 s steps would reach 4; ending at 3 shows the zombie moved only after
		// OnTriggerExit2D.
		z.OnTriggerEnter2D(col);
		Engine.Run(0.2f);
		z.OnTriggerExit2D(col);
		Engine.Run(0.2f);
		Assert.Equal(3f, z.transform.position.x, 3);
	}

	[Fact]
	public void Weapons_ToggleAndPlayerLife()
	{
		// Lives is 1 for the damage step at the end.
		Declare("Lives", 1);
		var bel = new GameObject("weapons").AddComponent<BulletEquippedListener>();
		bel.bullet = new GameObject("b").AddComponent<Button>();
		bel.grenade = new GameObject("g").AddComponent<Button>();
		var rl = Player();
		// After the player starts, both weapon buttons are disabled.
		Assert.False(bel.bullet.enabled || bel.grenade.enabled);
		bel.Grenade();
		// Grenade switches to grenades, making the bullet button pressable and the grenade button
		// not.
		Assert.True(!rl.isBullet && bel.bullet.interactable && !bel.grenade.interactable);
		var p = Prefab("hero", typeof(Killable), typeof(SpriteRenderer), typeof(PlayerKillableListener));
		var pkl = p.GetComponent<PlayerKillableListener>();
		pkl.sprite = p.GetComponent<SpriteRenderer>();
		p.GetComponent<Killable>().listener = pkl;
		// Spawning the hero enables both buttons and resets to bullets, flipping which button is
		// interactable.
		var hero = Spawn("hero").GetComponent<Killable>();
		Assert.True(bel.bullet.enabled && bel.grenade.enabled && rl.isBullet && !bel.bullet.interactable && bel.grenade.interactable);
		// One point of damage disables both buttons again.
		hero.TakeDamage(1);
		Assert.False(bel.bullet.enabled || bel.grenade.enabled);
	}

	[Fact]
	public void WaveConfigIds_WaveDoors()
	{
		var c = ScriptableObject.CreateInstance<GameWavesConfig>();
		c.train19 = new List<WaveConfig>();
		// GetWaveConfig maps "wave19" to train19 and returns null for "wave20".
		Assert.Same(c.train19, c.GetWaveConfig("wave19"));
		Assert.Null(c.GetWaveConfig("wave20"));
		var w = Prefab("w", typeof(Wave), typeof(WaveTriggeredSpawnerListener)).GetComponent<Wave>();
		w.firstDoor = true;
		w.door2SpawnPoint = new Vector3(1, 2, 3);
		// Spawning copies the Wave's door settings to the listener: firstDoor only, and
		// door2SpawnPoint (1, 2, 3).
		var l = Spawn("w").GetComponent<WaveTriggeredSpawnerListener>();
		Assert.True(l.firstDoor && !l.secondDoor);
		Assert.True(l.door2SpawnPoint == new Vector3(1, 2, 3));
	}
}
