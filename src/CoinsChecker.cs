using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class CoinsChecker : MonoBehaviour, ICgkEventReceiver {

	public Button button;

	private void OnEnable() {
       RegisterReceiver();
	   CheckButton();
    }

    void OnDisable() {
       UnregisterReceiver();
    }

    void OnDestroy() {
       UnregisterReceiver();
    }

    public void CheckButton(){
		int coins = WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue;
		if(coins < 100) {
			button.interactable = false;
		} else if(coins >= 100) {
			button.interactable = true;
		}
	}
	
    /////////////////////////// Begin Custom Event Code -- DO NOT EDIT! \\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\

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
