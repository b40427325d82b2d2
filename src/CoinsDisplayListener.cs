using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class CoinsDisplayListener : MonoBehaviour, ICgkEventReceiver {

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
		
	}

    public void DeductCoins(int deduct)
    {
	
		if(WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue != 0 && WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue >= deduct){
        	int coinAmount = WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue;
        	WorldVariableTracker.GetWorldVariable("Coins").SetIntValueIfAllowed(coinAmount - deduct);
			
			LevelSettings.FireCustomEvent("CoinsCurrentCount", transform, true);
		} else {
			return;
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
