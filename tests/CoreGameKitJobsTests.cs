/*
 * Runs the game's shop, display, drop and damage listeners through the engine and checks what each
 * one does. A test builds components with Add or pool templates with Prefab. It then sets world
 * variables, fires custom events or messages, spawns from PoolBoss and advances time with
 * Engine.Step or Engine.Run. Finally it asserts on widget fields, world variables and the
 * Analytics and MasterAudio logs. World variables, the pool and those logs are static, so the
 * constructor resets the engine before every test (xUnit builds a new instance per test), and the
 * assembly runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using com.ootii.Messages;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using SA.AndroidNative.Firebase;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreGameKitJobsTests
{
	public CoreGameKitJobsTests() { Engine.Reset(); }

	// Adds T to an inactive object, sets it up as the scene would, then activates it.
	static T Add<T>(Action<T> setUp = null) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		// Keeping the object inactive until setUp has run means code that runs on activation
		// already finds the fields the test assigns.
		go.SetActive(false);
		var c = go.AddComponent<T>();
		if (setUp != null) setUp(c);
		go.SetActive(true);
		return c;
	}

	static int Get(string name) { return WorldVariableTracker.GetWorldVariable(name).CurrentIntValue; }

	static void Set(string name, int value) { WorldVariableTracker.GetWorldVariable(name).SetIntValueIfAllowed(value); }

	static void Declare(string name, int value) { WorldVariableTracker.Declare(name, value); }

	static void Fire(string e) { LevelSettings.FireCustomEvent(e, null); }

	// A pool prefab: an inactive object with a Killable whose listener is L.
	static void Prefab<L>(PoolBoss boss, string item, int hp, Action<L, Killable> setUp) where L : KillableListener
	{
		var go = new GameObject(item);
		go.SetActive(false);
		go.AddComponent<SpriteRenderer>();
		var k = go.AddComponent<Killable>();
		var l = go.AddComponent<L>();
		k.hitPoints = hp;
		// Killable reports its damage and death steps to this listener; setUp runs afterwards, so
		// a test can still change hit points, listener fields or death settings.
		k.listener = l;
		setUp(l, k);
		// The template stays inactive and is never shown itself; Spawn(item) returns an instance
		// from the pool, and a despawned instance is handed out again, as the Assert.Same in the
		// bullet-drop test shows.
		boss.AddItem(item, go.transform);
	}

	static PoolBoss Boss() { return new GameObject("PoolBoss").AddComponent<PoolBoss>(); }

	static Transform Spawn(string item) { return PoolBoss.SpawnInPool(item, Vector3.zero, Quaternion.identity); }

	internal static Sprite NewSprite() { return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero); }

	class LivesRelay : WorldVariableListener
	{
		/// <summary>
		/// The health-bar test adds this so that changes to Lives arrive as the Lives custom event.
		/// </summary>
		public override void UpdateValue(int n, int o) { LevelSettings.FireCustomEvent("Lives", transform); }
	}

	class Recorder : KillableListener
	{
		public List<string> calls = new List<string>();
		public override void TakingDamage(int p, Killable k) { calls.Add("TakingDamage"); }
		public override string DeterminingScenario(Killable k, string s) { calls.Add("Scenario"); return s; }
		/// <summary>
		/// Logs Score as it stands when the modifiers are offered (0 is expected, so none is
		/// applied yet) and changes the first amount from 1 to 7; a final Score of 7 proves the
		/// edited list is the one applied.
		/// </summary>
		public override void ModifyingDeathWorldVariables(List<WorldVariableModifier> m) { calls.Add("Modifying" + Get("Score")); m[0].amount = 7; }
		/// <summary>
		/// Logs whether the death prefab instance is active when reported; the next two lines log
		/// whether this object is still active before and after despawning.
		/// </summary>
		public override void DeathPrefabSpawned(Transform t) { calls.Add("DeathPrefab" + t.gameObject.activeSelf); }
		public override void Despawning(TriggeredSpawner.EventType e) { calls.Add("Despawning" + gameObject.activeSelf); }
		public override void Despawned() { calls.Add("Despawned" + gameObject.activeSelf); }
	}

	[Fact]
	public void AmmoShopNeeds50CoinsAndAddsBullets()
	{
		// Coins at 60 is above the 50 the shop needs, so the button starts enabled once Step has
		// run.
		Declare("Coins", 60);
		WorldVariableTracker.Declare("PlayerBullets", 10, 0, 150);
		Declare("NumberOfAmmo", 0);
		var shop = Add<BulletDisplaytListener>(s => s.bullet = Add<Button>());
		var shown = Add<BulletListener>(s => s.bulletCount = Add<Text>());
		Engine.Step();
		Assert.True(shop.bullet.interactable);
		Assert.Equal("10", shown.bulletCount.text);
		// Buying adds 50 bullets (10 to 60) and counts one purchase; Coins is not checked here.
		shop.AddBullet();
		Assert.Equal(60, Get("PlayerBullets"));
		Assert.Equal(1, Get("NumberOfAmmo"));
		// This listener's AddBullet also adds 50 (60 to 110), but its text only refreshes when
		// BulletsCurrentCount is fired.
		shown.AddBullet();
		Fire("BulletsCurrentCount");
		Assert.Equal("110", shown.bulletCount.text);
		// At 49 coins the button is expected to be off, and both AddBullet calls leave bullets and
		// purchases unchanged.
		Set("Coins", 49);
		Fire("CoinsCurrentCount");
		Assert.False(shop.bullet.interactable);
		shop.AddBullet();
		shown.AddBullet();
		Assert.Equal(110, Get("PlayerBullets"));
		Assert.Equal(1, Get("NumberOfAmmo"));
		// At 50 coins the shop counts a second purchase without any event being fired, yet
		// PlayerBullets stays 110: adding 50 would give 160, above the maximum of 150 declared at
		// the top.
		Set("Coins", 50);
		shop.AddBullet();
		Assert.Equal(110, Get("PlayerBullets"));
		Assert.Equal(2, Get("NumberOfAmmo"));
	}

	[Fact]
	public void GrenadeShopNeeds200Coins()
	{
		// 199 is one short of 200, so the button starts off and buying does nothing.
		Declare("Coins", 199);
		Declare("Grenade", 4);
		Declare("NumberOfGrenade", 2);
		var shop = Add<GrenadeDisplayListener>(s => s.grenade = Add<Button>());
		Engine.Step();
		Assert.False(shop.grenade.interactable);
		shop.AddGrenade();
		Assert.Equal(4, Get("Grenade"));
		Set("Coins", 200);
		Fire("CoinsCurrentCount");
		Assert.True(shop.grenade.interactable);
		// Once the event reports 200 coins, one purchase adds 2 grenades (4 to 6) and raises
		// NumberOfGrenade from 2 to 3.
		shop.AddGrenade();
		Assert.Equal(6, Get("Grenade"));
		Assert.Equal(3, Get("NumberOfGrenade"));
	}

	[Fact]
	public void DeductingCoinsUpdatesCheckersAndBest()
	{
		Declare("Coins", 150);
		Declare("HighestCoins", 60);
		// No event is fired in this test, so the deduction itself must update the checker button,
		// HighestCoins and the analytics log.
		var checker = Add<CoinsChecker>(c => c.button = Add<Button>());
		Add<CoinsListener>();
		var wallet = Add<CoinsDisplayListener>();
		Assert.True(checker.button.interactable);
		// 150 - 80 = 70 coins; the checker turns off, and HighestCoins rises from 60 to 70 because
		// 70 beats the stored best.
		wallet.DeductCoins(80);
		Assert.Equal(70, Get("Coins"));
		Assert.False(checker.button.interactable);
		Assert.Equal(70, Get("HighestCoins"));
		Assert.Equal("CoinsEarned", Analytics.loggedEvents[0].Key);
		Assert.Equal(70, Analytics.loggedEvents[0].Value["Coins"]);
		// 71 is more than the 70 held, so the deduction is refused and Coins stays at 70.
		wallet.DeductCoins(71);
		Assert.Equal(70, Get("Coins"));
		var cont = Add<ContinueListener>(c => c.continueButton = Add<Button>());
		// Continue reads Coins when it is called: the button is enabled at 150 and disabled at 60.
		Set("Coins", 150);
		cont.Continue();
		Assert.True(cont.continueButton.interactable);
		Set("Coins", 60);
		cont.Continue();
		Assert.False(cont.continueButton.interactable);
	}

	[Fact]
	public void NewHighScoreIsKeptLoggedAndCheered()
	{
		Declare("Score", 10);
		Declare("HighScore", 10);
		Add<HighScoreListener>();
		// A Score of 10 only ties a HighScore of 10, so no new best is recorded and OnHighScore
		// plays nothing.
		Fire("ScoreCurrentCount");
		MessageDispatcher.SendMessage("OnHighScore");
		Assert.Empty(MasterAudio.firedEvents);
		Set("Score", 25);
		// 25 beats 10, so the best is stored and logged, and the next OnHighScore plays one sound.
		Fire("ScoreCurrentCount");
		Assert.Equal(25, Get("HighScore"));
		Assert.Equal("HighScore", Analytics.loggedEvents[0].Key);
		MessageDispatcher.SendMessage("OnHighScore");
		Assert.Equal(new[] { "TaasNgScore" }, MasterAudio.firedEvents);
	}

	[Fact]
	public void GenericDisplayShowsWaveNumber()
	{
		// The display shows the value plus one: Wave 2 shows 3, then 4 shows 5 after the event,
		// and 6 shows 7 after OnSpawned.
		Declare("Wave", 2);
		var d = Add<GenericDisplayListener>(g => { g.textmesh = Add<TextMeshProUGUI>(); g.worldVariableName = "Wave"; g.worldVariableEvent = "WaveCurrentCount"; });
		Engine.Step();
		Assert.Equal("3", d.textmesh.text);
		Set("Wave", 4);
		Fire("WaveCurrentCount");
		Assert.Equal("5", d.textmesh.text);
		Set("Wave", 6);
		d.gameObject.SendMessage("OnSpawned");
		Assert.Equal("7", d.textmesh.text);
	}

	[Fact]
	public void HealthBarShowsLivesButIgnoresInitialization()
	{
		// Both listeners exist before Lives is declared. Declaring it as 0 must leave the first
		// image on; only the later change to 2 shows, leaving images 0 and 1 on and image 2 off.
		var bar = Add<HealthBar>(h => h.sprites = new List<Image> { Add<Image>(), Add<Image>(), Add<Image>() });
		Add<LivesRelay>(r => r.variableName = "Lives");
		Declare("Lives", 0);
		Assert.True(bar.sprites[0].enabled);
		Set("Lives", 2);
		Assert.Equal(new[] { true, true, false }, bar.sprites.ConvertAll(i => i.enabled));
	}

	[Fact]
	public void PlayerLosesALifePerHitAndAllOnDeath()
	{
		Declare("Lives", 3);
		var bar = Add<HealthBar>(h => h.sprites = new List<Image> { Add<Image>(), Add<Image>(), Add<Image>() });
		var boss = Boss();
		// The player has 2 hit points against 3 lives, so the first hit costs one life and the
		// second kills, dropping Lives straight to 0.
		Prefab<PlayerKillableListener>(boss, "player", 2, (l, k) => { l.killable = k; l.sprite = k.GetComponent<SpriteRenderer>(); });
		var msgs = new List<string>();
		foreach (var m in new[] { "PlayerSpawn", "OnTakingDamage" }) MessageDispatcher.AddListener(m, x => msgs.Add(x.Type));
		var player = Spawn("player").GetComponent<PlayerKillableListener>();
		// After the first hit the sprite is tinted and back to white within 0.2 s, and the spawn
		// message arrives before the damage message.
		player.killable.TakeDamage(1);
		Assert.Equal(2, Get("Lives"));
		Assert.False(bar.sprites[2].enabled);
		Assert.NotEqual(Color.white, player.sprite.color);
		Engine.Run(0.2f);
		Assert.Equal(Color.white, player.sprite.color);
		Assert.Equal(new[] { "PlayerSpawn", "OnTakingDamage" }, msgs);
		// Death empties the bar, despawns the player and plays Dead.
		player.killable.TakeDamage(1);
		Assert.Equal(0, Get("Lives"));
		Assert.False(bar.sprites[0].enabled);
		Assert.False(player.gameObject.activeSelf);
		Assert.Contains("Dead", MasterAudio.firedEvents);
	}

	[Fact]
	public void CoinDropFliesToItsSpotThenPays()
	{
		Declare("Coins", 0);
		Declare("HighestCoins", 0);
		Add<CoinsListener>();
		var boss = Boss();
		// The target has z 5, yet after 0.9 s the coin is expected at (3, 4, 0), with Coins still
		// 0 until it despawns at timeDespawn 1.
		Prefab<DropsCoinKillableListener>(boss, "coin", 1, (l, k) => { l.Killable = k; l.timeDespawn = 1; l.coinPosition = new Vector3(3, 4, 5); });
		var coin = Spawn("coin");
		Engine.Run(0.9f);
		Assert.Equal(new Vector3(3, 4, 0), coin.position);
		Assert.Equal(0, Get("Coins"));
		// By 1.1 s the coin is gone and has paid 1 to 9 coins, and HighestCoins must match that
		// amount.
		Engine.Run(0.2f);
		Assert.False(coin.gameObject.activeSelf);
		Assert.InRange(Get("Coins"), 1, 9);
		Assert.Equal(Get("Coins"), Get("HighestCoins"));
	}

	[Fact]
	public void BulletDropIsKilledWhenShownAndPooledWhenHidden()
	{
		Declare("TotalNumberOfZombiesPerWave", 0);
		Declare("Score", 0);
		var boss = Boss();
		// The template's renderer is disabled and its death adds 1 to Score, so Score shows
		// whether the drop was killed or only despawned.
		Prefab<DropsBulletKillableListener>(boss, "ammo", 1, (l, k) => { l.killabe = k; l.timeDespawn = 1; l.percentCahnce = -1; k.deathModifiers.Add(new WorldVariableModifier("Score", 1)); k.GetComponent<SpriteRenderer>().enabled = false; });
		var shown = Spawn("ammo");
		// With no zombies left in the wave, the spawned drop is shown; after 1.1 s it is killed,
		// which adds the 1.
		Assert.True(shown.GetComponent<SpriteRenderer>().enabled);
		Engine.Run(1.1f);
		Assert.False(shown.gameObject.activeSelf);
		Assert.Equal(1, Get("Score"));
		// With 5 zombies the pool hands back the same instance, which stays hidden, and its expiry
		// leaves Score at 1.
		Set("TotalNumberOfZombiesPerWave", 5);
		var hidden = Spawn("ammo");
		Assert.Same(shown, hidden);
		Assert.False(hidden.GetComponent<SpriteRenderer>().enabled);
		Engine.Run(1.1f);
		Assert.False(hidden.gameObject.activeSelf);
		Assert.Equal(1, Get("Score"));
	}

	[Fact]
	public void OtherDropsDespawnOnTimeAndSplatsPickASprite()
	{
		var boss = Boss();
		Prefab<CoinKillableListener>(boss, "c", 1, (l, k) => { l.Killable = k; l.timeDespawn = 0.5f; });
		Prefab<DropsKillableListener>(boss, "d", 2, (l, k) => { l.killable = k; l.timeDespawn = 0.5f; });
		var sprites = new List<Sprite> { NewSprite() };
		Prefab<SplatKillableListener>(boss, "s", 1, (l, k) => { l.splat = k.GetComponent<SpriteRenderer>(); l.sprites = sprites; });
		// By 0.6 s c has despawned and d, given 2 hit points, has lost one; the splat has a single
		// sprite, so that is the one it must pick.
		var c = Spawn("c");
		var d = Spawn("d").GetComponent<Killable>();
		Assert.Same(sprites[0], Spawn("s").GetComponent<SpriteRenderer>().sprite);
		Engine.Run(0.6f);
		Assert.False(c.gameObject.activeSelf);
		Assert.Equal(1, d.CurrentHitPoints);
		var drops = Add<DropsController>();
		// Up to 1000 Init calls in each direction show that both outcomes can occur.
		for (int i = 0; i < 1000 && !drops.isBullet; i++) drops.Init();
		Assert.True(drops.isBullet);
		for (int i = 0; i < 1000 && drops.isBullet; i++) drops.Init();
		Assert.False(drops.isBullet);
		// Reseeding to 7 replays the same draws. Init must decide from exactly one Range(0, 100)
		// draw, true when it exceeds 50, because the draw after it equals the second value.
		UnityEngine.Random.seed = 7;
		int first = UnityEngine.Random.Range(0, 100), second = UnityEngine.Random.Range(0, 100);
		UnityEngine.Random.seed = 7;
		drops.Init();
		Assert.Equal(first > 50, drops.isBullet);
		Assert.Equal(second, UnityEngine.Random.Range(0, 100));
	}

	[Fact]
	public void ZombieFlashesWhenHitAndGroans()
	{
		var boss = Boss();
		// The template is red, yet a spawned zombie starts white, and a hit tints it for less than
		// 0.2 s.
		Prefab<ZombieKillableListener>(boss, "z", 3, (l, k) => { l.sprite = k.GetComponent<SpriteRenderer>(); l.sprite.color = Color.red; });
		var z = Spawn("z").GetComponent<ZombieKillableListener>();
		Assert.Equal(Color.white, z.sprite.color);
		z.GetComponent<Killable>().TakeDamage(1);
		Assert.NotEqual(Color.white, z.sprite.color);
		Engine.Run(0.2f);
		Assert.Equal(Color.white, z.sprite.color);
		// By 2.6 s in all, the zombie has played its Zombie sound.
		Engine.Run(2.4f);
		Assert.Equal("Zombie", MasterAudio.firedEvents[0]);
	}

	[Fact]
	public void TurnstileBreaksOnTheHitThatFindsOnePoint()
	{
		// With 2 hit points, the first hit leaves 1 and only tints the sprite. The second hit
		// finds 1 point and breaks the turnstile, and the third lands on a disabled Killable.
		var t = Add<TurnstileKillableListener>(l => { l.collider = l.gameObject.AddComponent<BoxCollider2D>(); l.sprite = l.gameObject.AddComponent<SpriteRenderer>(); l.killable = l.gameObject.AddComponent<Killable>(); l.killable.hitPoints = 2; l.killable.listener = l; l.destroySprite = NewSprite(); });
		t.killable.TakeDamage(1);
		Assert.NotEqual(Color.white, t.sprite.color);
		Assert.True(t.collider.enabled);
		t.killable.TakeDamage(1);
		t.killable.TakeDamage(1);
		// Breaking turns off the collider and the Killable, swaps in destroySprite, and keeps both
		// the last point and the active object. The single sound shows the third hit did nothing.
		Assert.False(t.collider.enabled);
		Assert.False(t.killable.enabled);
		Assert.Same(t.destroySprite, t.sprite.sprite);
		Assert.Equal(1, t.killable.CurrentHitPoints);
		Assert.True(t.gameObject.activeSelf);
		Assert.Equal(new[] { "NakalusotSila" }, MasterAudio.firedEvents);
	}

	[Fact]
	public void KillableDiesInOrderWithItsModifiersAndDeathPrefab()
	{
		Declare("Score", 0);
		var boss = Boss();
		var vfx = new GameObject("vfx");
		vfx.SetActive(false);
		boss.AddItem("vfx", vfx.transform);
		Prefab<Recorder>(boss, "r", 2, (l, k) => { k.deathPrefab = vfx.transform; k.deathModifiers.Add(new WorldVariableModifier("Score", 1)); });
		var r = Spawn("r").GetComponent<Recorder>();
		// 2 + 1 = 3 hit points; the hit of 2 leaves 1, and the next hit of 1 kills.
		r.GetComponent<Killable>().AddHitPoints(1);
		r.GetComponent<Killable>().TakeDamage(2);
		Assert.Equal(1, r.GetComponent<Killable>().CurrentHitPoints);
		r.GetComponent<Killable>().TakeDamage(1);
		// Each hit is reported, then death runs in order: the scenario, the modifiers before Score
		// changes, the death prefab already active, and despawning with the object active before
		// it and inactive after.
		Assert.Equal(new[] { "TakingDamage", "TakingDamage", "Scenario", "Modifying0", "DeathPrefabTrue", "DespawningTrue", "DespawnedFalse" }, r.calls);
		Assert.Equal(7, Get("Score"));
		// Once the object is dead, further damage reaches no callback.
		r.GetComponent<Killable>().TakeDamage(1);
		Assert.Equal(7, r.calls.Count);
	}
}
