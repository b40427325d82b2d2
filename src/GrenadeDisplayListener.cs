/*
 * Controls a grenade purchase button from the Coins world variable. The button's interactable
 * state is set at Start and again on each CoinsCurrentCount event outside initialization.
 * AddGrenade, when at least 200 coins are held, adds 2 to the Grenade variable and 1 to
 * NumberOfGrenade.
 */
using DarkTonic.CoreGameKit;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GrenadeDisplayListener : MonoBehaviour, ICgkEventReceiver {
	public Button grenade;
	void OnEnable() {
		RegisterReceiver();
	}

	void OnDisable() {
		UnregisterReceiver();
	}

	void OnDestroy() {
		UnregisterReceiver();
	}
	public void Start () {
        CheckButton();
    }
    
	/// <summary>
	/// The 200-coin threshold matches AddGrenade: 199 disables the button and 200 enables it.
	/// </summary>
	public void CheckButton(){
		int coin = WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue;
		
		if(coin < 200){
			grenade.interactable = false;
		} else if(coin >= 200){
			grenade.interactable = true;
		}
	}
	
	public void AddGrenade(){
		// Any balance under 200, zero included, leaves both variables unchanged.
		if(WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue == 0 || WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue < 200){
			return;
		}
		
		int grenadePoints = WorldVariableTracker.GetWorldVariable("Grenade").CurrentIntValue;
		WorldVariableTracker.GetWorldVariable("Grenade").SetIntValueIfAllowed(grenadePoints + 2);
		
		int grenadeCount = WorldVariableTracker.GetWorldVariable("NumberOfGrenade").CurrentIntValue;
		WorldVariableTracker.GetWorldVariable("NumberOfGrenade").SetIntValueIfAllowed(grenadeCount + 1);
	}
	
	public virtual void CheckForIllegalCustomEvents() {}

	public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
	{
		if (customEventName == "CoinsCurrentCount")
		{
			if (WorldVariableTracker.IsInitializing) {
				// treats initial variables being set as silent
				return;
			}
			
			// Rechecks the button so it follows each change to the coin count.
			CheckButton();
		}
	}

	public virtual bool SubscribesToEvent(string customEventName)
	{
		if (customEventName == "CoinsCurrentCount")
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
