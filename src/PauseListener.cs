/*
 * Pauses and resumes play. Pause writes 1 to a configured world variable, fires the Pause custom
 * event, plays the popup's Show tween, sets LevelSettings.IsGameOver and disables the pause
 * button. Resume writes 0, fires the same Pause event, plays Hide, clears IsGameOver and
 * re-enables the button. While IsGameOver is true, RotateListener ignores touches. TrainListener
 * handles the Pause event by reading the world variable named Pause, so its doors follow only when
 * worldVariableName names that variable.
 */
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using DG.Tweening;
using com.ootii.Messages;
using UnityEngine.Events;
using UnityEngine.UI;
using NodeCanvas.Framework;

public class PauseListener : MonoBehaviour, ICgkEventReceiver
{	
    [SerializeField]
    public DOTweenAnimation pausePopup;
    [SerializeField]
    public Button pause;
    [SerializeField]
    public string worldVariableName;
    [SerializeField]
    public string worldVariableEvent;
    public GraphOwner graph;

    void OnEnable()
    {
        RegisterReceiver();
    }

    void OnDisable()
    {
        UnregisterReceiver();
    }

    void OnDestroy()
    {
        UnregisterReceiver();
    }

    public void Pause()
    {
        // The variable is written before the event fires, so a receiver that reads it on this
        // event gets the new value.
        WorldVariableTracker.GetWorldVariable(worldVariableName).SetIntValueIfAllowed(1);
        LevelSettings.FireCustomEvent("Pause", transform);
        pausePopup.DORestartById("Show");
        LevelSettings.IsGameOver = true;
        pause.interactable = false;
    }

    public void Resume()
    {
        WorldVariableTracker.GetWorldVariable(worldVariableName).SetIntValueIfAllowed(0);
        LevelSettings.FireCustomEvent("Pause", transform);
        pausePopup.DORestartById("Hide");
        LevelSettings.IsGameOver = false;
        pause.interactable = true;
    }

    void callback(bool enable) { }

    public virtual void CheckForIllegalCustomEvents()
    {
    }

    public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
    {
        if (customEventName == worldVariableEvent && WorldVariableTracker.IsInitializing)
        {
            return;
        }
    }

    public virtual bool SubscribesToEvent(string customEventName)
    {
        if (customEventName == worldVariableEvent)
        {
            return true;
        }

        return false;
    }

    public virtual void RegisterReceiver()
    {
        LevelSettings.AddCustomEventReceiver(this, transform);
    }

    public virtual void UnregisterReceiver()
    {
        LevelSettings.RemoveCustomEventReceiver(this);
    }
}
