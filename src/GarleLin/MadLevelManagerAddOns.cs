/*
 * PlayMaker actions that connect a state machine to the Mad Level Manager profile, the current
 * layout and LevelBlocker components. The icon actions read a level name from the profile or from
 * MadTools and store that level's icon GameObject in an FSM variable. The Has actions branch on
 * whether a fresh level name is stored. The blocker actions read or change a LevelBlocker's config
 * or state. MadCanUnlockNextLevel writes the fresh-completed and fresh-unlocked profile strings
 * that the icon and Has actions later read. The two load actions start an async scene load by
 * level name.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace GarleLin
{
    /// <summary>
    /// Looks up, in the current layout, the icon of the level named under the fresh-completed
    /// profile key.
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class GetFreshCompletedIcon : FsmStateAction
    {
        public FsmGameObject icon;

        public override void OnEnter()
        {
            icon.Value = MadLayout.currentLayout.GetIcon(MadLevelManager.MadLevelProfile.GetProfileString(MadLayout.FreshCompletedLevelProperty)).gameObject;
            Finish();
        }
    }

    /// <summary>
    /// Same as the completed variant, but for the fresh-unlocked key, which MadCanUnlockNextLevel
    /// sets to the level it just unlocked.
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class GetFreshUnlockedIcon : FsmStateAction
    {
        public FsmGameObject icon;

        public override void OnEnter()
        {
            icon.Value = MadLayout.currentLayout.GetIcon(MadLevelManager.MadLevelProfile.GetProfileString(MadLayout.FreshUnlockedLevelProperty)).gameObject;
            Finish();
        }
    }

    [ActionCategory ("GarleLin")]
    public class GetLastCompletedIcon : FsmStateAction
    {
        public FsmGameObject icon;

        public override void OnEnter()
        {
            // Uses whatever level MadTools reports as last completed, if any. The icon lookup
            // happens in the current layout.
            MadLevelManager.MadLevelConfiguration.Level lastCompletedLevel = MadTools.GetLastCompletedLevel();
            // When no level has been completed, the icon variable keeps its previous value and the
            // action still finishes.
            if (lastCompletedLevel != null)
                icon.Value = MadLayout.currentLayout.GetIcon(lastCompletedLevel.name).gameObject;
            Finish();
        }
    }

    /// <summary>
    /// Stores the icon of the level MadTools reports as last unlocked.
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class GetLastUnlockedIcon : FsmStateAction
    {
        public FsmGameObject icon;

        public override void OnEnter()
        {
            icon.Value = MadLayout.currentLayout.GetIcon(MadTools.GetLastUnlockedLevel().name).gameObject;
            Finish();
        }
    }

    /// <summary>
    /// Sends pass when a fresh-completed level name is stored, and fail otherwise.
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class HasFreshCompletedLevel : FsmStateAction
    {
        public FsmEvent pass;
        public FsmEvent fail;

        public override void OnEnter()
        {
            string fresh = MadLevelManager.MadLevelProfile.GetProfileString(MadLayout.FreshCompletedLevelProperty);
            // Null and empty both count as no fresh level. Only a non-empty stored name sends
            // pass.
            if(fresh != null && fresh != string.Empty)
                Fsm.Event(pass);
            else
                Fsm.Event(fail);
            Finish();
        }
    }

    /// <summary>
    /// Same check as HasFreshCompletedLevel, against the fresh-unlocked key.
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class HasFreshUnlockedLevel : FsmStateAction
    {
        public FsmEvent pass;
        public FsmEvent fail;
        
        public override void OnEnter()
        {
            string fresh = MadLevelManager.MadLevelProfile.GetProfileString(MadLayout.FreshUnlockedLevelProperty);
            if(fresh != null && fresh != string.Empty)
                Fsm.Event(pass);
            else
                Fsm.Event(fail);
            Finish();
        }
    }

    /// <summary>
    /// Branches on the CanPurchase flag of the blocker's config.
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class CanPurchaseLevel : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent (typeof(LevelBlocker))]
        public FsmGameObject blocker;
        
        public FsmEvent passEvent;
        public FsmEvent failEvent;

        public override void OnEnter()
        {
            if (blocker.Value.GetComponent<LevelBlocker> ().config.CanPurchase) {
                Fsm.Event (passEvent);
            }else
                Fsm.Event (failEvent);     

        }
    }

    /// <summary>
    /// Branches on the CanUnlockNow flag of the blocker's config.
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class CanUnlockLevel : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent (typeof(LevelBlocker))]
        public FsmGameObject blocker;

        public FsmEvent passEvent;
        public FsmEvent failEvent;

        public override void OnEnter()
        {
            if (blocker.Value.GetComponent<LevelBlocker> ().config.CanUnlockNow) {
                Fsm.Event (passEvent);
            }else
            {
                Fsm.Event (failEvent);     
                Finish();
                return;
            }


        }
    }

    [ActionCategory ("GarleLin")]
    public class ChangeBlockerState : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent (typeof(LevelBlocker))]
        public FsmGameObject blocker;
        public FsmString state;

        public override void OnEnter()
        {
            // The compare is exact and case-sensitive. Any value other than "Unblocked", "Blocked"
            // or "Active" changes nothing, and the action still finishes.
            if (state.Value == "Unblocked") {
                blocker.Value.GetComponent<LevelBlocker>().SetUnblocked();
            }                
            if (state.Value == "Blocked") {
                blocker.Value.GetComponent<LevelBlocker>().SetBlocked();
            }
            if (state.Value == "Active") {
                blocker.Value.GetComponent<LevelBlocker>().SetActive();
            }

            Finish ();
        }

    }

    /// <summary>
    /// Copies the level name from the blocker's config into an FSM string.
    /// </summary>
    public class GetLevelBlockerLevelName : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent (typeof(LevelBlocker))]
        public FsmGameObject blocker;
        
        public FsmString levelName;

        public override void OnEnter()
        {
            levelName.Value = blocker.Value.GetComponent<LevelBlocker>().config.levelName;
            Finish();
        }
    }

    /// <summary>
    /// Copies the price from the blocker's config into an FSM int.
    /// </summary>
    public class GetLevelBlockerPrice : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent (typeof(LevelBlocker))]
        public FsmGameObject blocker;

        public FsmInt price;

        public override void OnEnter()
        {
            price.Value = blocker.Value.GetComponent<LevelBlocker>().config.price;
            Finish();
        }
        
    }
    
    /// <summary>
    /// Puts the purchase message built by the blocker's config into an FSM string for display.
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class SetPurchaseLevelText : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent (typeof(LevelBlocker))]
        public FsmGameObject blocker;
        public FsmString messageText;
        
        public override void OnEnter()
        {
            messageText.Value = blocker.Value.GetComponent<LevelBlocker> ().config.GetPurchaseLevelMessage();
            Finish();
        }
    }

    
    /// <summary>
    /// Puts the unlock message built by the blocker's config into an FSM string.
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class SetUnlockLevelText : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent (typeof(LevelBlocker))]
        public FsmGameObject blocker;
        public FsmString messageText;
        
        public override void OnEnter()
        {
            messageText.Value = blocker.Value.GetComponent<LevelBlocker> ().config.GetUnlockLevelMessage();
            Finish();
        }
    }

    [ActionCategory ("GarleLin")]
    /// <summary>
    /// call this method after game over or finised popup was invoke and designer just release from level completed.
    /// In that case Level was compelte and allocate last completed level in mad. 
    /// </summary>
    public class MadCanUnlockNextLevel : FsmStateAction
    {

        public override void OnEnter()
        {
            // find last cmpleted level
            MadLevelManager.MadLevelConfiguration.Level lastCompletedLevel = MadTools.GetLastCompletedLevel();
            // With no completed level, nothing is unlocked and the profile is left unchanged.
            if (lastCompletedLevel == null) {
                Finish();
                return;
            }

            // Example: L5 is the last completed level and L6 follows it, locked and in the same
            // group. The profile then ends with the fresh-completed key set to L5, L6 unlocked,
            // and the fresh-unlocked key set to L6.
            string levelName = lastCompletedLevel.name;
            
            // The completed level's entry in the active configuration is used only to compare its
            // group with the next level's group.
            MadLevelManager.MadLevelConfiguration.Level lastLevel = MadLevelManager.MadLevelConfiguration.GetActive().FindLevelByName(levelName);
            // Searches for the next level of type Level after levelName. A null result means there
            // is none, so nothing is written.
            MadLevelManager.MadLevelConfiguration.Level next = MadLevelManager.MadLevelConfiguration.GetActive().FindNextLevel(levelName,MadLevelManager.MadLevel.Type.Level,false);
            if(next == null)
            {
                Finish();
                return;
            }

            // An already unlocked next level leaves the fresh markers as they were.
            if (!MadLevelManager.MadLevelProfile.IsLocked(next.name)) {
                // next level already unlock, dont do anything
                Finish();
                return;
            }

            if (lastLevel.group.name != next.group.name) {
                // most likely jump across world, see if that world is blocked
                // if world blocked then we dont unlock anything
                    
                MapWorldConfig nextWorldConfig = ((MadMapLayout) MadLayout.currentLayout).mapConfig.worlds.Find(x => x.groupName == next.group.name);

                // The cast requires the current layout to be a MadMapLayout, and the world is
                // matched by group name. A blocked world stops the action before any profile
                // write.
                if (nextWorldConfig.IsBlocked)
                {
                    Finish();
                    return;
                }
            }
                
                

                
            // remember that we completes some level for fresh unlock info.
            MadLevelManager.MadLevelProfile.SetProfileString(MadLayout.FreshCompletedLevelProperty, levelName);
            // unlocks the next level. If player completes that level then he/she will be able to go to it.
            MadLevelManager.MadLevelProfile.SetLocked(next.name, false);
            // remember that we just unlocked some new level. This will show fresh icon for it in a layout.
            MadLevelManager.MadLevelProfile.SetProfileString(MadLayout.FreshUnlockedLevelProperty, next.name);

            Finish ();
        }

    }

    [ActionCategory ("GarleLin")]
    public class MadGenerateLevels : FsmStateAction
    {
        public override void OnEnter()
        {
            // Rebuilds the current layout's level icons, for example after the profile changed,
            // and then finishes immediately.
            MadLayout.currentLayout.Generate();
            Finish ();

        }
    }

    [ActionCategory ("GarleLin")]
    public class MadLoadCurrentLevel : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent (typeof(MadSceneLoader))]
        public FsmGameObject sceneLoader;

        public override void OnEnter()
        {
            MadSceneLoader loader = sceneLoader.Value.GetComponent<MadSceneLoader>();
            // Loads the level the manager holds as current. The variant below loads the profile's
            // most recently selected level instead.
            loader.LoadAsync (MadLevelManager.MadLevel.currentLevelName);
        }
    }

    /// <summary>
    /// note that world selected will make game load only selected level.
    /// Made by design, to allow play currently selected level in mad map
    /// instead that usaul last played level
    /// </summary>
    [ActionCategory ("GarleLin")]
    public class MadLoadCurrentSelectedLevel : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent (typeof(MadSceneLoader))]
        public FsmGameObject sceneLoader;

        public override void OnEnter()
        {
            MadSceneLoader loader = sceneLoader.Value.GetComponent<MadSceneLoader>();
            // Uses the level name the profile recorded as recently selected.
            loader.LoadAsync (MadLevelManager.MadLevelProfile.recentLevelSelected);
        }
    }
        
}
