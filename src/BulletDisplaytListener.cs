using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class BulletDisplaytListener : MonoBehaviour, ICgkEventReceiver {

	public Button bullet;

	void OnEnable() {
       RegisterReceiver();
    }

    void OnDisable() {
       UnregisterReceiver();
    }

    void OnDestroy() {
       UnregisterReceiver();
    }

    public void Start()
    {
		CheckButton();
	}

	//check if has enought coins to buy the bullet
    public void CheckButton(){
		int coins = WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue;
		if(coins < 50) {
			bullet.interactable = false;
		} else if(coins >= 50) {
			bullet.interactable = true;

		}
	}
	
	public void AddBullet()
    {
		if(WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue == 0 || WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue < 50) 
			return;   

		int bullet = WorldVariableTracker.GetWorldVariable("PlayerBullets").CurrentIntValue;
		WorldVariableTracker.GetWorldVariable("PlayerBullets").SetIntValueIfAllowed(bullet + 50);

		int ammoCount = WorldVariableTracker.GetWorldVariable("NumberOfAmmo").CurrentIntValue;
		WorldVariableTracker.GetWorldVariable("NumberOfAmmo").SetIntValueIfAllowed(ammoCount + 1);
	}

	

    /////////////////////////// Begin Custom Event Code -- DO NOT EDIT! \\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\

    public virtual void CheckForIllegalCustomEvents() {
		
    }

    public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin) {
      	if (customEventName == "CoinsCurrentCount") {
              if (WorldVariableTracker.IsInitializing) {
                  return;
              }

              CheckButton();
          }
    }

    public virtual bool SubscribesToEvent(string customEventName) {
      	if (customEventName == "CoinsCurrentCount") {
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

    /////////////////////////// End Custom Event Code -- DO NOT EDIT! \\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\
}
