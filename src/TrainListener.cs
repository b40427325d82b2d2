/*
 * Drives a train's door tweens. On a DoorAnimation message it first works out which doors the
 * waves use from the ZombieWaveInitializer on the same object, then restarts the OpenDoor or
 * CloseDoor tween on the matching door arrays. A PlayAnimation message restarts a tween on the
 * train itself, and the Pause custom event pauses or resumes all door tweens. The three door flags
 * are set only by CheckDoorToOpen and cleared only by OnSpawned, so they carry over between
 * messages until OnSpawned runs.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using DG.Tweening;
using com.ootii.Messages;

public class TrainListener : MonoBehaviour, ICgkEventReceiver
{
    [SerializeField]
    public DOTweenAnimation[] firstDoor;
    [SerializeField]
    public DOTweenAnimation[] secondDoor;
    bool usedfirstDoor = false;
    bool usedsecondDoor = false; 
    bool usedbothDoor = false; 


    /// <summary>
    /// Clears the flags that a previous use of this object left set.
    /// </summary>
    public void OnSpawned()
    {
        usedbothDoor = false; 
        usedfirstDoor = false; 
        usedsecondDoor = false; 
    }

    public void OnEnable()
    {
        RegisterReceiver();
        MessageDispatcher.AddListener("PlayAnimation", OnPlayAnimation);
        MessageDispatcher.AddListener("DoorAnimation", OnDoorAnimation);
    }

    public void OnDisable()
    {
        UnregisterReceiver();
        MessageDispatcher.RemoveListener("PlayAnimation", OnPlayAnimation);
        MessageDispatcher.RemoveListener("DoorAnimation", OnDoorAnimation);
    }

    public void OnDestroy()
    {
        UnregisterReceiver();
        MessageDispatcher.RemoveListener("PlayAnimation", OnPlayAnimation);
        MessageDispatcher.RemoveListener("DoorAnimation", OnDoorAnimation);
    }

    public void OnPlayAnimation(IMessage message)
    {
        // The message data must be a string naming a tween id on this object's own
        // DOTweenAnimation; any other data type makes the cast throw.
        string state = (string)message.Data;
        GetComponent<DOTweenAnimation>().DORestartById(state);
    }

    public void OnDoorAnimation(IMessage message)
    {
        string state = (string)message.Data;
        // Flags are refreshed before acting, so the door choice reflects the current wave configs;
        // a state other than OpenDoor or CloseDoor only updates them.
        CheckDoorToOpen();
        if(state == "OpenDoor")
        {
            OpenDoor();
        }
        else if(state == "CloseDoor")
        {
            CloseDoor();
        }
    }

    public void CheckDoorToOpen()
    {
        for (int i = 0; i < GetComponent<ZombieWaveInitializer>().waveObject.Count; i++)
        {

            // Checks firstDoor, then secondDoor, then bothDoor, and counts only the first one set,
            // so a config with both firstDoor and bothDoor marks only the first door.
            if(GetComponent<ZombieWaveInitializer>().wavesconfig[i].firstDoor)
            {
                usedfirstDoor = true; 
            }
            else if (GetComponent<ZombieWaveInitializer>().wavesconfig[i].secondDoor)
            {
                usedsecondDoor = true;
            }
            else if (GetComponent<ZombieWaveInitializer>().wavesconfig[i].bothDoor)
            {
                usedbothDoor = true;
            }
        }
    }

    public void OpenDoor()
    {
        // The sound fires even when no flag is set and no door moves; with only usedsecondDoor
        // true, just the secondDoor array opens.
        MasterAudio.FireCustomEvent("UubusinNatinTo", transform);
                    
        // bothDoor, or first and second together, opens both. Each single-door branch also needs
        // the other single flag clear.
        if (usedbothDoor || (usedfirstDoor && usedsecondDoor))
        {
            for (int i = 0; i < firstDoor.Length; i++)
            {
                firstDoor[i].DORestartById("OpenDoor");
            }
                        
            for (int i = 0; i < secondDoor.Length; i++)
            {
                secondDoor[i].DORestartById("OpenDoor");
            }
        }
        else if (!usedbothDoor && !usedfirstDoor && usedsecondDoor)
        {
            for (int i = 0; i < secondDoor.Length; i++)
            {
                secondDoor[i].DORestartById("OpenDoor");
            }
        }
        else if (!usedbothDoor && usedfirstDoor && !usedsecondDoor)
        {
            for (int i = 0; i < firstDoor.Length; i++)
            {
                firstDoor[i].DORestartById("OpenDoor");
            }
        }
    }

    public void CloseDoor()
    {
        // Picks doors by the same three cases as OpenDoor but plays no sound; with no flag set,
        // nothing closes.
        if (usedbothDoor || (usedfirstDoor && usedsecondDoor))
        {
            for (int i = 0; i < firstDoor.Length; i++)
            {
                firstDoor[i].DORestartById("CloseDoor");
            }

            for (int i = 0; i < secondDoor.Length; i++)
            {
                secondDoor[i].DORestartById("CloseDoor");
            }
        }
        else if (!usedbothDoor && !usedfirstDoor && usedsecondDoor)
        {
            for (int i = 0; i < secondDoor.Length; i++)
            {
                secondDoor[i].DORestartById("CloseDoor");
            }
        }
        else if (!usedbothDoor && usedfirstDoor && !usedsecondDoor)
        {
            for (int i = 0; i < firstDoor.Length; i++)
            {
                firstDoor[i].DORestartById("CloseDoor");
            }
        }
    }

    public void DespawnThisTrain()
    {
        // Returns this train to PoolBoss rather than destroying it.
        PoolBoss.Despawn(transform);
    }

    public virtual void CheckForIllegalCustomEvents()
    {
    }

    public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
    {
        // Handles only Pause, and reads the value from the Pause world variable rather than from
        // the event itself.
        if (customEventName == "Pause")
        {
            if (WorldVariableTracker.IsInitializing)
            {
                return;
            }

            // A value of 0 plays all door tweens and 1 pauses them; any other value changes
            // nothing.
            int pause = WorldVariableTracker.GetWorldVariable("Pause").CurrentIntValue;

            if (pause == 0)
            {
                for (int i = 0; i < firstDoor.Length; i++)
                {
                    firstDoor[i].DOPlay();
                }

                for (int i = 0; i < secondDoor.Length; i++)
                {
                    secondDoor[i].DOPlay();
                }
            }
            else if (pause == 1)
            {
                for (int i = 0; i < firstDoor.Length; i++)
                {
                    firstDoor[i].DOPause();
                }

                for (int i = 0; i < secondDoor.Length; i++)
                {
                    secondDoor[i].DOPause();
                }
            }
        }
    }

    public virtual bool SubscribesToEvent(string customEventName)
    {
        if (customEventName == "Pause")
        {
            return true;
        }

        return false;
    }

    public virtual void RegisterReceiver()
    {
        // Registration is tied to OnEnable and removed in both OnDisable and OnDestroy.
        LevelSettings.AddCustomEventReceiver(this, transform);
    }

    public virtual void UnregisterReceiver()
    {
        LevelSettings.RemoveCustomEventReceiver(this);
    }

}
