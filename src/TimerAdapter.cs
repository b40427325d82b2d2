/*
 * Measures play time in whole seconds. OnStartTimer zeroes length and the GameLength world
 * variable, then starts a loopable 1-second timer that adds 1 per tick. OnStopTimer clears that
 * timer and writes length to GameLength, so three ticks before stopping store 3.
 */
using DarkTonic.CoreGameKit;
using UnityEngine;
using com.ootii.Messages;
using Timers;

public class TimerAdapter : MonoBehaviour 
{
    public float length;

    void OnEnable()
    {
        MessageDispatcher.AddListener("OnStartTimer", OnStartTimer);
        MessageDispatcher.AddListener("OnStopTimer", OnStopTimer);
    }

    void OnDisable()
    {
        MessageDispatcher.RemoveListener("OnStartTimer", OnStartTimer);
        MessageDispatcher.RemoveListener("OnStopTimer", OnStopTimer);
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveListener("OnStartTimer", OnStartTimer);
        MessageDispatcher.RemoveListener("OnStopTimer", OnStopTimer);
    }

    public void StartTimer()
	{	
        TimersManager.SetLoopableTimer(this, 1f, PlayerLength);
    }
		
    public void PlayerLength()
	{
        length += 1;
    }

    public void StopTimer()
    {
        TimersManager.ClearTimer(PlayerLength);
        WorldVariableTracker.GetWorldVariable("GameLength").SetFloatValueIfAllowed(length);
    }

    public void OnStartTimer(IMessage message)
    {
        length = 0;
        // GameLength stays 0 during play; only a stop writes the count.
        WorldVariableTracker.GetWorldVariable("GameLength").SetFloatValueIfAllowed(0);
        StartTimer();
    }

    public void OnStopTimer(IMessage message)
    {
        StopTimer();
    }

}
