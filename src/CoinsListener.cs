using System.Collections.Generic;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class CoinsListener : MonoBehaviour, ICgkEventReceiver {

	void OnEnable() {
       RegisterReceiver();
    }

    void OnDisable() {
       UnregisterReceiver();
    }

    void OnDestroy() {
       UnregisterReceiver();
    }
    
    /////////////////////////// Begin Custom Event Code -- DO NOT EDIT! \\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\

    public virtual void CheckForIllegalCustomEvents() {
		
    }

    public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin) {
      	if (customEventName == "CoinsCurrentCount") {
            if (WorldVariableTracker.IsInitializing) {
                return;
            }
			
			int coins = WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue;
			int highestCoins = WorldVariableTracker.GetWorldVariable("HighestCoins").CurrentIntValue;
			
			if(coins > highestCoins) {
				WorldVariableTracker.GetWorldVariable("HighestCoins").SetIntValueIfAllowed(coins);
				
				Dictionary<string, object> Param = new Dictionary<string, object>();
				Param.Add("Coins", coins);
				
				SA.AndroidNative.Firebase.Analytics.LogEvent("CoinsEarned", Param);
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
