// The start: plays the engine's part. It builds the gameplay scene in code, as the engine would load it from the
// scene file, then runs it frame by frame and taps the zombies as a player would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using NodeCanvas.Framework;
using ParadoxNotion;
using PathologicalGames;
using SWS;
using HedgehogTeam.EasyTouch;
using DG.Tweening;
using DG.Tweening.Core;

static class Program
{
    /// <summary>
    /// One 1×1 sprite made from a blank texture and shared by every ZombieConfig that Wave creates.
    /// </summary>
    static Sprite blank = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);

    static int Main()
    {
        Engine.Reset();
        // Each of these starts at 0 with a minimum of 0 and no maximum. WorldVariable.SetIfAllowed
        // drops any change that falls below the minimum, so a death that would take
        // TotalNumberOfZombiesPerWave under 0 leaves it at 0.
        foreach (string name in new[] { "Coins", "Wave", "TotalNumberOfZombiesPerWave", "Score", "HighScore", "HighestWave", "HighestCoins", "Pause", "NumberOfAmmo", "NumberOfGrenade" })
        {
            WorldVariableTracker.Declare(name, 0, 0);
        }
        WorldVariableTracker.Declare("PlayerBullets", 60, 0);
        // Three lives, to go with the three HUD life icons and the player's 3 hit points set in
        // BuildPlayer.
        WorldVariableTracker.Declare("Lives", 3, 0);
        WorldVariableTracker.Declare("Grenade", 3, 0);

        GameObject camera = new GameObject("Main Camera");
        // The tag lets Camera.main find this camera. Tap needs it to turn world positions into
        // screen pixels.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        // The pools: PoolBoss with its items, and the LookAt pool with its bullet.
        PoolBoss boss = new GameObject("PoolBoss").AddComponent<PoolBoss>();
        // Four paths of three waypoints each. Paths 0 and 1 start at (-1, 3) and bend to x -2 and
        // x 0. Paths 2 and 3 start at (1, 3) and bend to x 0 and x 2. All of them end at (0, -3),
        // just above the player spawn point.
        Transform[] paths = new Transform[4];
        for (int i = 0; i < paths.Length; i++)
        {
            GameObject path = Prefab(boss, "path" + i);
            path.AddComponent<PathManager>();
            float x = i < 2 ? -1 : 1;
            foreach (Vector3 point in new[] { new Vector3(x, 3), new Vector3(x + (i % 2 == 0 ? -1 : 1), 0), new Vector3(0, -3) })
            {
                new GameObject("waypoint").transform.SetParent(path.transform);
                // The waypoint just added is the path's last child, so GetChild(childCount - 1)
                // reaches it.
                path.transform.GetChild(path.transform.childCount - 1).position = point;
            }
            paths[i] = path.transform;
        }
        // The coin is the zombie's death item. Killable.Die finds its PoolBoss name by comparing
        // this prefab's transform, so the coin must be registered here before BuildZombie takes it
        // as deathPrefab.
        GameObject coin = Prefab(boss, "coin");
        Killable coinKillable = coin.AddComponent<Killable>();
        DropsCoinKillableListener payout = coin.AddComponent<DropsCoinKillableListener>();
        payout.Killable = coinKillable;
        payout.timeDespawn = 1;
        payout.coinPosition = new Vector3(3, 5);
        coinKillable.listener = payout;
        BuildZombie(Prefab(boss, "zombie"), paths, coin.transform);
        BuildPlayer(Prefab(boss, "talrotor-container"), boss.transform);
        Prefab(boss, "grenade");
        // The bullet goes into the LookAt SpawnPool rather than PoolBoss, but it is likewise kept
        // as an inactive template.
        GameObject bullet = new GameObject("bullet");
        bullet.SetActive(false);
        bullet.AddComponent<Despawner>().despawnDelay = 0.5f;
        SpawnPool lookAt = new GameObject("LookAt").AddComponent<SpawnPool>();
        lookAt.poolName = "LookAt";
        lookAt.prefabs.Add(bullet.transform);

        // The waves: two game waves, each of two wave objects whose spawners send two kinds of zombie.
        GameWavesConfig waves = ScriptableObject.CreateInstance<GameWavesConfig>();
        // Wave's last two arguments are zombie health and zombies per round. wave0-a and wave1-b
        // come out of the first door, wave0-b out of the second, and wave1-a, with neither flag
        // set, out of both.
        waves.train0 = new List<WaveConfig> { Wave(boss, "wave0-a", true, false, 1, 2), Wave(boss, "wave0-b", false, true, 1, 2) };
        waves.train1 = new List<WaveConfig> { Wave(boss, "wave1-a", false, false, 2, 3), Wave(boss, "wave1-b", true, false, 1, 3) };
        new GameObject("GameZombieWaves").AddComponent<GameZombieWaves>().cofig = waves;
        ZomblinTotalCountConfig totals = ScriptableObject.CreateInstance<ZomblinTotalCountConfig>();
        // Each wave object's spawner sends 2 rounds (one per ZombieConfig) of its count, so wave 0
        // brings 2 × 2 × 2 = 8 zombies and wave 1 brings 2 × 2 × 3 = 12. Every death takes one
        // off, so these totals must equal what the spawners send, or the count will not land on 0
        // when the last zombie dies.
        totals.TotalNumberOfZombiesPerWave = new[] { 8, 12 };
        BuildTrain(Prefab(boss, "Train"));

        // The HUD.
        GameObject hud = new GameObject("HUD");
        BulletListener bullets = hud.AddComponent<BulletListener>();
        bullets.bulletCount = hud.AddComponent<Text>();
        HealthBar health = hud.AddComponent<HealthBar>();
        health.sprites = new List<Image>();
        for (int i = 0; i < 3; i++)
        {
            GameObject icon = new GameObject("life" + i);
            icon.transform.SetParent(hud.transform);
            health.sprites.Add(icon.AddComponent<Image>());
        }
        // The wave text follows the Wave variable. The flow fires its WaveCurrentCount event on
        // WaveStarted, and the status line prints this text as the wave column.
        GenericDisplayListener waveText = hud.AddComponent<GenericDisplayListener>();
        waveText.textmesh = hud.AddComponent<TextMeshProUGUI>();
        waveText.worldVariableName = "Wave";
        waveText.worldVariableEvent = "WaveCurrentCount";

        // The game flow graph: what it runs when the game begins and when a wave is cleared.
        Transform spawnPoint = new GameObject("TrainSpawnPoint").transform;
        spawnPoint.position = new Vector3(0, 3);
        Transform playerPoint = new GameObject("PlayerSpawnPoint").transform;
        playerPoint.position = new Vector3(0, -4);
        GraphOwner flow = new GameObject("GameFlow").AddComponent<GraphOwner>();
        Bind(flow, "Begin", new TrainAction.SpawnPlayer { parent = boss.transform, playerSpawnPoint = playerPoint });
        // Begin and WaveCleared run the same four actions, so the first wave and every later one
        // are set up alike; SpawnPlayer is bound to Begin only.
        foreach (string e in new[] { "Begin", "WaveCleared" })
        {
            Bind(flow, e, new TrainAction.SpawnTrain { trainSpawnPoint = spawnPoint });
            Bind(flow, e, new TrainAction.SetWorldVariableTotalNumberOfZombiesPerWave { count = totals });
            Bind(flow, e, new TrainAction.DispatchMessage { eventName = "DoorAnimation", message = "OpenDoor" });
            Bind(flow, e, new TrainAction.DispatchMessage { eventName = "StartWave", message = "" });
        }
        Bind(flow, "WaveStarted", new TrainAction.FireCustomEvents { eventName = "WaveCurrentCount" });
        // This condition is bound to no event; the loop below calls Check() on it every frame.
        TrainCondition.CheckNumberOfZombies cleared = new TrainCondition.CheckNumberOfZombies { operation = CompareMethod.EqualTo, zombies = 0 };

        Engine.Step();
        flow.SendEvent("Begin");
        // The status line counts 50 frames as one second (frame / 50), so 3000 frames make the 60
        // s named in the message after the loop.
        for (int frame = 1; frame <= 3000; frame++)
        {
            Engine.Step();
            if (frame % 12 == 0)
            {
                // One tap every 12 frames, on zombies below y 2.5 only, so those still at the
                // train (y 3) are left alone. When none qualifies, FirstOrDefault gives null and
                // Tap does nothing.
                Tap(UnityEngine.Object.FindObjectsOfType<Zombie>().FirstOrDefault(z => z.transform.position.y < 2.5f));
            }
            if (frame % 50 == 0)
            {
                Console.WriteLine("{0,2}s  wave {1}  zombies alive {2}  left {3}  bullets {4}  coins {5}  lives {6}", frame / 50, waveText.textmesh.text,
                    UnityEngine.Object.FindObjectsOfType<Zombie>().Length, Value("TotalNumberOfZombiesPerWave"), Value("PlayerBullets"), Value("Coins"), Value("Lives"));
            }
            // TotalNumberOfZombiesPerWave stays 0 from its declaration until a wave sets it, so
            // Check() alone would end the run before any zombie appears. Requiring WaveStarted
            // among the flow's received events waits until a wave is under way. Clearing that list
            // below makes the next wave wait the same way.
            if (cleared.Check() && flow.receivedEvents.Contains("WaveStarted"))
            {
                // Wave counts from 0, so 1 here means the second and last wave has just been
                // cleared.
                if (Value("Wave") == 1)
                {
                    Console.WriteLine("Both waves cleared after {0:F1} s of game time; score {1}.", Time.time, Value("Score"));
                    return 0;
                }
                // The train's leaving animation ends by calling DespawnThisTrain, then the flow starts the next wave.
                UnityEngine.Object.FindObjectOfType<TrainListener>().DespawnThisTrain();
                flow.receivedEvents.Clear();
                // Wave goes up before WaveCleared is sent, so the actions that event triggers
                // already see the new number: 0 → 1 after the first wave.
                new TrainAction.AddWaveCountValue { add = 1 }.Execute(flow);
                flow.SendEvent("WaveCleared");
            }
        }
        Console.WriteLine("The waves were not cleared within 60 s of game time.");
        return 1;
    }

    static int Value(string name)
    {
        // For an undeclared name, GetWorldVariable logs an error and returns null, and this line
        // then throws; only the names declared at the top of Main work here.
        return WorldVariableTracker.GetWorldVariable(name).CurrentIntValue;
    }

    /// <summary>A pool item: an inactive prefab kept aside under its name.</summary>
    static GameObject Prefab(PoolBoss boss, string name)
    {
        GameObject prefab = new GameObject(name);
        // The template is kept inactive so it never runs itself. PoolBoss.Take clones it, and
        // Spawn activates the clone and broadcasts OnSpawned. A second item with the same name
        // replaces the first and empties its free list.
        prefab.SetActive(false);
        boss.AddItem(name, prefab.transform);
        return prefab;
    }

    static void Bind(GraphOwner owner, string eventName, ActionTask action)
    {
        // Appends to the owner's graph, so one event can carry several actions, listed in call
        // order.
        owner.graph.Add(new GraphOwner.EventAction { eventName = eventName, action = action });
    }

    /// <summary>A finger on the zombie: the touch starts on it and lifts there, as the touch screen reports it.</summary>
    static void Tap(Zombie zombie)
    {
        if (zombie == null)
        {
            return;
        }
        Camera camera = Camera.main;
        // An orthographic camera shows 2 × orthographicSize world units over its pixel height;
        // with 600 pixels and size 5, that is 60 pixels per unit.
        float pixelsPerUnit = camera.pixelHeight / (2 * camera.orthographicSize);
        Gesture gesture = new Gesture();
        // This takes the camera to sit at the world origin, as Main never moves it. Continuing the
        // example, a zombie at (1, -2) on an 800 × 600 screen is touched at (460, 180).
        gesture.position = new Vector2(camera.pixelWidth / 2f + zombie.transform.position.x * pixelsPerUnit, camera.pixelHeight / 2f + zombie.transform.position.y * pixelsPerUnit);
        gesture.pickedObject = zombie.gameObject;
        EasyTouch.RaiseTouchStart(gesture);
        EasyTouch.RaiseTouchUp(gesture);
    }

    static WaveConfig Wave(PoolBoss boss, string name, bool firstDoor, bool secondDoor, int health, int count)
    {
        WaveConfig config = ScriptableObject.CreateInstance<WaveConfig>();
        config.name = name;
        config.waveName = name;
        config.spawnafter = 0.5f;
        config.firstDoor = firstDoor;
        config.secondDoor = secondDoor;
        // bothDoor is set only when neither single door is, as for wave1-a.
        config.bothDoor = !firstDoor && !secondDoor;
        config.zombie = new List<ZombieConfig>();
        // Each wave object sends two zombie kinds: health h and h + 1, at speeds 0.5 and 0.75. For
        // example, Wave(.., 1, 2) gives healths 1 and 2.
        for (int i = 0; i < 2; i++)
        {
            ZombieConfig zombie = ScriptableObject.CreateInstance<ZombieConfig>();
            zombie.health = health + i;
            zombie.moveSpeed = 0.5f + i * 0.25f;
            zombie.sprite = blank;
            zombie.animator = new RuntimeAnimatorController();
            config.zombie.Add(zombie);
        }
        GameObject wave = Prefab(boss, name);
        WaveTriggeredSpawnerListener listener = wave.AddComponent<WaveTriggeredSpawnerListener>();
        listener.zombies = new List<ZombieConfig>();
        TriggeredSpawner spawner = wave.AddComponent<TriggeredSpawner>();
        spawner.listener = listener;
        // The spawner fires on the SpawnZombie custom event and spawns the PoolBoss item "zombie"
        // at the wave object's position. It sends rounds × count items, 1 s apart after the first,
        // so 2 rounds of 2 take 3 s.
        spawner.wave.customEventName = "SpawnZombie";
        spawner.wave.itemName = "zombie";
        spawner.wave.rounds = config.zombie.Count;
        spawner.wave.count = count;
        spawner.wave.interval = 1;
        return config;
    }

    static void BuildZombie(GameObject zombie, Transform[] paths, Transform coin)
    {
        GameObject body = new GameObject("sprite");
        body.transform.SetParent(zombie.transform);
        body.AddComponent<Animator>();
        zombie.AddComponent<BoxCollider2D>();
        zombie.AddComponent<EventSounds>();
        Killable killable = zombie.AddComponent<Killable>();
        ZombieKillableListener listener = zombie.AddComponent<ZombieKillableListener>();
        listener.sprite = body.AddComponent<SpriteRenderer>();
        killable.listener = listener;
        // Die spawns a coin from PoolBoss where the zombie fell.
        killable.deathPrefab = coin;
        // Each death takes one zombie off the wave's count and adds 10 to Score. If nothing else
        // touches Score, clearing both waves (8 + 12 zombies) reports a score of 200. The listener
        // is handed this list before it is applied.
        killable.deathModifiers.Add(new WorldVariableModifier("TotalNumberOfZombiesPerWave", -1));
        killable.deathModifiers.Add(new WorldVariableModifier("Score", 10));
        PathSwitcher switcher = zombie.AddComponent<PathSwitcher>();
        switcher.move = zombie.AddComponent<splineMove>();
        // Paths 0 and 1 start at x -1, under the first door (local x -1 in BuildTrain); paths 2
        // and 3 start at x 1, under the second.
        switcher.firstDoorPath = new List<Transform> { paths[0], paths[1] };
        switcher.secondDoorPath = new List<Transform> { paths[2], paths[3] };
        switcher.allDoorsPath = paths.ToList();
        Zombie script = zombie.AddComponent<Zombie>();
        script.killable = killable;
        script.pathswither = switcher;
        zombie.AddComponent<ZombiePathListener>().pathswither = switcher;
    }

    static void BuildPlayer(GameObject player, Transform boss)
    {
        GameObject body = new GameObject("talrotor");
        body.transform.SetParent(player.transform);
        body.AddComponent<Animator>();
        RotateListener rotate = player.AddComponent<RotateListener>();
        rotate.player = body;
        rotate.poolboss = boss;
        Killable killable = player.AddComponent<Killable>();
        killable.hitPoints = 3;
        PlayerKillableListener listener = player.AddComponent<PlayerKillableListener>();
        listener.sprite = body.AddComponent<SpriteRenderer>();
        listener.killable = killable;
        killable.listener = listener;
    }

    static void BuildTrain(GameObject train)
    {
        ZombieWaveInitializer waves = train.AddComponent<ZombieWaveInitializer>();
        waves.waveId = "wave";
        waves.wavesconfig = new List<WaveConfig>();
        waves.zombiesconfig = new List<ZombieConfig>();
        waves.waveObject = new List<WaveTriggeredSpawnerListener>();
        TrainListener doors = train.AddComponent<TrainListener>();
        DOTweenAnimation[] tweens = new DOTweenAnimation[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject door = new GameObject("door" + (i + 1));
            door.transform.SetParent(train.transform);
            door.transform.localPosition = new Vector3(i == 0 ? -1 : 1, 0);
            tweens[i] = door.AddComponent<DOTweenAnimation>();
            // The id matches the OpenDoor message the flow dispatches on DoorAnimation. autoPlay
            // is off, so the tweens do not start on their own.
            tweens[i].id = "OpenDoor";
            tweens[i].animationType = DOTweenAnimationType.LocalMove;
            // Each door slides outward by 0.5 units, from x ∓1 to x ∓1.5, over 0.5 s.
            tweens[i].endValueV3 = new Vector3(i == 0 ? -1.5f : 1.5f, 0);
            tweens[i].duration = 0.5f;
            tweens[i].autoPlay = false;
        }
        // The door objects double as the initializer's spawn points for door 1 and door 2.
        waves.door1SpawnPoint = tweens[0].transform;
        waves.door2SpawnPoint = tweens[1].transform;
        doors.firstDoor = new[] { tweens[0] };
        doors.secondDoor = new[] { tweens[1] };
    }
}
