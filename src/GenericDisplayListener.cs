/*
 * Shows a world variable's integer value plus one in a text label. Start fills the label only when
 * the variable is named Wave. Later updates come from the configured custom event, and only when
 * that event is named WaveCurrentCount. The component registers with the level's custom events
 * while enabled and unregisters on disable or destroy.
 */
using DarkTonic.CoreGameKit;
using TMPro;
using UnityEngine;

public class GenericDisplayListener : MonoBehaviour, ICgkEventReceiver {
	public TextMeshProUGUI textmesh;
	public string worldVariableName;
	public string worldVariableEvent;

	void OnEnable() {
		RegisterReceiver();
	}

	void OnDisable() {
		UnregisterReceiver();
	}

	void OnDestroy() {
		UnregisterReceiver();
	}

    public void OnSpawned(){
		// The shown number is the stored value plus one: a stored 0 displays as 1.
		int waveCount = WorldVariableTracker.GetWorldVariable(worldVariableName).CurrentIntValue + 1;
		textmesh.text = waveCount.ToString();
    }

    public void Start () {
		if (worldVariableName == "Wave") {
			int waveCount = WorldVariableTracker.GetWorldVariable(worldVariableName).CurrentIntValue + 1;
			textmesh.text = waveCount.ToString();
		}
	}

	public virtual void CheckForIllegalCustomEvents() {}

	public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
	{
		if (customEventName == worldVariableEvent)
		{
			if (WorldVariableTracker.IsInitializing) {
				// treats initial variables being set as silent
				return;
			}
			if (worldVariableEvent == "WaveCurrentCount") {
				int waveCount = WorldVariableTracker.GetWorldVariable(worldVariableName).CurrentIntValue + 1;
				textmesh.text = waveCount.ToString();
			}
		}
	}

	public virtual bool SubscribesToEvent(string customEventName)
	{
		// Only the single configured event name is accepted, so one listener tracks one event.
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
