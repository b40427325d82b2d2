/*
 * Runs the level-map PlayMaker actions against a small level configuration and map, entering each
 * one alone on a fresh Fsm. The constructor activates four levels in two groups, unlocks 1-1 and
 * ties a LevelBlocker to the World2 map entry priced 500 coins. World1 holds 1-1, 1-2 and an
 * Extra-type Bonus, and World2 holds 2-1. The facts cover unlocking the next level, storing the
 * fresh completed and unlocked names, reading those names back as events or icons, rebuilding
 * icons, the purchase and unlock gates, blocker text and scene loading. Each fact reads the events
 * an Fsm received and whether its action finished.
 */
using GarleLin;
using HutongGames.PlayMaker;
using MadLevelManager;
using SIS;
using UnityEngine;
using Xunit;

public class LevelMapJobsTests
{
	readonly MadMapLayout layout;
	readonly LevelBlocker blocker;
	readonly GameObject loader;

	public LevelMapJobsTests()
	{
		Engine.Reset();
		var config = ScriptableObject.CreateInstance<MadLevelConfiguration>();
		var w1 = new MadLevelConfiguration.Group { name = "World1" };
		var w2 = new MadLevelConfiguration.Group { name = "World2" };
		config.levels.Add(new MadLevelConfiguration.Level { name = "1-1", group = w1 });
		config.levels.Add(new MadLevelConfiguration.Level { name = "1-2", group = w1 });
		config.levels.Add(new MadLevelConfiguration.Level { name = "Bonus", type = MadLevel.Type.Extra, group = w1 });
		config.levels.Add(new MadLevelConfiguration.Level { name = "2-1", group = w2 });
		// Activating the config makes it the one the Mad actions consult; only 1-1 is unlocked at
		// start.
		config.SetActive();
		MadLevelProfile.SetLocked("1-1", false);
		layout = new GameObject("Map").AddComponent<MadMapLayout>();
		// 2-1 is the World2 level behind this blocker.
		var world2 = new MapWorldConfig { groupName = "World2", levelName = "2-1", price = 500 };
		layout.mapConfig.worlds.Add(world2);
		blocker = new GameObject("Blocker").AddComponent<LevelBlocker>();
		blocker.config = world2;
		loader = new GameObject("Loader");
		// The load actions are given this object as their scene loader.
		loader.AddComponent<MadSceneLoader>();
	}

	/// <summary>
	/// One Fsm per call keeps the events and ActiveAction of each action separate.
	/// </summary>
	static Fsm Run(FsmStateAction action)
	{
		var fsm = new Fsm();
		fsm.Enter(action);
		return fsm;
	}

	FsmGameObject Blocker() { return new FsmGameObject { Value = blocker.gameObject }; }

	/// <summary>
	/// Reads a profile string; the facts expect null when nothing was stored.
	/// </summary>
	static string Fresh(string key) { return MadLevelProfile.GetProfileString(key); }

	[Fact]
	public void MadCanUnlockNextLevel_UnlocksTheNextLevelAndStoresTheFreshNames()
	{
		// Completing 1-1 unlocks 1-2 and stores both names as fresh.
		MadLevelProfile.SetCompleted("1-1", true);
		Assert.True(Run(new MadCanUnlockNextLevel()).ActiveAction.Finished);
		Assert.False(MadLevelProfile.IsLocked("1-2"));
		Assert.Equal("1-1", Fresh("Fresh_Completed_Level"));
		Assert.Equal("1-2", Fresh("Fresh_Unlocked_Level"));
	}

	[Fact]
	public void MadCanUnlockNextLevel_ChangesNothingWithoutCompletedLevelNextLevelOrLockedNextLevel()
	{
		// Three runs change nothing: one with no completed level, one with 2-1 completed but
		// nothing after it, and one with 1-1 completed but 1-2 already unlocked.
		Run(new MadCanUnlockNextLevel());
		MadLevelProfile.SetCompleted("2-1", true);
		Run(new MadCanUnlockNextLevel());
		MadLevelProfile.SetCompleted("2-1", false);
		MadLevelProfile.SetCompleted("1-1", true);
		MadLevelProfile.SetLocked("1-2", false);
		Run(new MadCanUnlockNextLevel());
		Assert.Null(Fresh(MadLayout.FreshCompletedLevelProperty));
		Assert.Null(Fresh(MadLayout.FreshUnlockedLevelProperty));
		Assert.True(MadLevelProfile.IsLocked("2-1"));
	}

	[Fact]
	public void MadCanUnlockNextLevel_SkipsOtherTypesAndWaitsForTheNextWorldsBlocker()
	{
		// After 1-2, the Bonus level is of another type and is skipped, and 2-1 stays locked while
		// the World2 blocker is blocked.
		MadLevelProfile.SetCompleted("1-2", true);
		Run(new MadCanUnlockNextLevel());
		Assert.True(MadLevelProfile.IsLocked("2-1"));
		Assert.Null(Fresh(MadLayout.FreshUnlockedLevelProperty));

		// Once the blocker is Unblocked, the same action unlocks 2-1 and stores it as fresh.
		Run(new ChangeBlockerState { blocker = Blocker(), state = new FsmString { Value = "Unblocked" } });
		Run(new MadCanUnlockNextLevel());
		Assert.False(MadLevelProfile.IsLocked("2-1"));
		Assert.Equal("2-1", Fresh(MadLayout.FreshUnlockedLevelProperty));
	}

	[Fact]
	public void HasFreshLevel_PassesOnlyOnAStoredName()
	{
		foreach (string key in new[] { "Fresh_Completed_Level", "Fresh_Unlocked_Level" })
		{
			// Both null and an empty string count as nothing stored and give fail; only "1-2"
			// gives pass.
			foreach (string stored in new[] { null, "", "1-2" })
			{
				MadLevelProfile.SetProfileString(key, stored);
				FsmEvent pass = new FsmEvent("pass"), fail = new FsmEvent("fail");
				FsmStateAction action = key == "Fresh_Completed_Level"
					? new HasFreshCompletedLevel { pass = pass, fail = fail }
					: (FsmStateAction)new HasFreshUnlockedLevel { pass = pass, fail = fail };
				Assert.Equal(new[] { stored == "1-2" ? "pass" : "fail" }, Run(action).events);
			}
		}
	}

	[Fact]
	public void GetIconActions_GiveTheRightIcon()
	{
		// Icons are generated first, since the icon actions look them up.
		Run(new MadGenerateLevels());
		var icon = new FsmGameObject();
		// Nothing is completed yet, so no icon is returned.
		Run(new GetLastCompletedIcon { icon = icon });
		Assert.Null(icon.Value);
		MadLevelProfile.SetCompleted("1-1", true);
		Run(new MadCanUnlockNextLevel());
		MadLevelProfile.SetLocked("Bonus", false);
		// The fresh completed level is 1-1 and the fresh unlocked level is 1-2, while the unlocked
		// Bonus is the last unlocked by level order.
		Run(new GetFreshCompletedIcon { icon = icon });
		Assert.Equal("1-1", icon.Value.name);
		Run(new GetFreshUnlockedIcon { icon = icon });
		Assert.Equal("1-2", icon.Value.name);
		Run(new GetLastUnlockedIcon { icon = icon });
		Assert.Equal("Bonus", icon.Value.name);
		MadLevelProfile.SetCompleted("1-2", true);
		// Once 1-2 is completed, it becomes the last completed, and its icon is the same object
		// the layout returns.
		Run(new GetLastCompletedIcon { icon = icon });
		Assert.Same(layout.GetIcon("1-2").gameObject, icon.Value);
	}

	[Fact]
	public void MadGenerateLevels_RebuildsOneIconPerLevel()
	{
		Run(new MadGenerateLevels());
		MadLevelIcon old = layout.GetIcon("2-1");
		// Regenerating finishes in one run; the old icon counts as destroyed after the next step.
		Assert.True(Run(new MadGenerateLevels()).ActiveAction.Finished);
		Engine.Step();
		Assert.False(old);
		Assert.Equal(4, layout.GetComponentsInChildren<MadLevelIcon>().Length);
		// There are four icons in config order, so Bonus is the third child.
		Assert.Equal("Bonus", layout.transform.GetChild(2).name);
	}

	[Fact]
	public void CanPurchaseAndCanUnlockLevel_NeedTheCoinsAndAnActiveBlocker()
	{
		FsmEvent pass = new FsmEvent("pass"), fail = new FsmEvent("fail");
		DBManager.SetFunds("coins", 499);
		// 499 coins is one short of the 500 price, so the purchase fails; at 500 it passes and the
		// action stays unfinished.
		Assert.Equal("fail", Run(new CanPurchaseLevel { blocker = Blocker(), passEvent = pass, failEvent = fail }).events[0]);
		DBManager.SetFunds("coins", 500);
		Fsm fsm = Run(new CanPurchaseLevel { blocker = Blocker(), passEvent = pass, failEvent = fail });
		Assert.Equal("pass", fsm.events[0]);
		Assert.False(fsm.ActiveAction.Finished);

		// Unlock fails and finishes while the blocker is not Active. Once it is Active with 500
		// coins, it passes and stays unfinished, and with 0 coins it fails.
		fsm = Run(new CanUnlockLevel { blocker = Blocker(), passEvent = pass, failEvent = fail });
		Assert.Equal("fail", fsm.events[0]);
		Assert.True(fsm.ActiveAction.Finished);
		Run(new ChangeBlockerState { blocker = Blocker(), state = new FsmString { Value = "Active" } });
		fsm = Run(new CanUnlockLevel { blocker = Blocker(), passEvent = pass, failEvent = fail });
		Assert.Equal("pass", fsm.events[0]);
		Assert.False(fsm.ActiveAction.Finished);
		DBManager.SetFunds("coins", 0);
		Assert.Equal("fail", Run(new CanUnlockLevel { blocker = Blocker(), passEvent = pass, failEvent = fail }).events[0]);
	}

	[Fact]
	public void ChangeBlockerState_SetsOnlyTheExactStates()
	{
		Fsm fsm = Run(new ChangeBlockerState { blocker = Blocker(), state = new FsmString { Value = "Unblocked" } });
		Assert.False(blocker.config.IsBlocked);
		// State names match exactly: lowercase "blocked" changes nothing, though the action still
		// finishes, and "Blocked" blocks.
		fsm.Enter(new ChangeBlockerState { blocker = Blocker(), state = new FsmString { Value = "blocked" } });
		Assert.True(fsm.ActiveAction.Finished);
		Assert.False(blocker.config.IsBlocked);
		fsm.Enter(new ChangeBlockerState { blocker = Blocker(), state = new FsmString { Value = "Blocked" } });
		Assert.True(blocker.config.IsBlocked);
	}

	[Fact]
	public void BlockerInfoActions_CopyTheLevelNamePriceAndMessages()
	{
		var name = new FsmString();
		var price = new FsmInt();
		var purchase = new FsmString();
		var unlock = new FsmString();
		Run(new GetLevelBlockerLevelName { blocker = Blocker(), levelName = name });
		Run(new GetLevelBlockerPrice { blocker = Blocker(), price = price });
		Run(new SetPurchaseLevelText { blocker = Blocker(), messageText = purchase });
		Run(new SetUnlockLevelText { blocker = Blocker(), messageText = unlock });
		Assert.Equal("2-1", name.Value);
		Assert.Equal(500, price.Value);
		// Both messages combine the level name 2-1 and the price 500 from the blocker's config.
		Assert.Equal("Purchase 2-1 for 500 coins?", purchase.Value);
		Assert.Equal("Unlock 2-1 now for 500 coins?", unlock.Value);
	}

	[Fact]
	public void MadLoadActions_LoadTheCurrentOrTheSelectedLevel()
	{
		var sceneLoader = new FsmGameObject { Value = loader };
		// The current level is 1-2 and the recently selected one is 2-1.
		MadLevel.currentLevelName = "1-2";
		MadLevelProfile.recentLevelSelected = "2-1";
		// Loading leaves the action unfinished; loads are recorded in call order, the current
		// level first, then the selected one.
		Assert.False(Run(new MadLoadCurrentLevel { sceneLoader = sceneLoader }).ActiveAction.Finished);
		Run(new MadLoadCurrentSelectedLevel { sceneLoader = sceneLoader });
		Assert.Equal(new[] { "1-2", "2-1" }, MadLevel.loadedLevels);
	}
}
