using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class BulletListener : MonoBehaviour, ICgkEventReceiver {

	public Text bulletCount;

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
			bulletCount.text = WorldVariableTracker.GetWorldVariable("PlayerBullets").CurrentIntValue.ToString();
	}

	public void AddBullet()
    {
		if(WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue == 0 || WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue < 50) 
			return;   

		int bullet = WorldVariableTracker.GetWorldVariable("PlayerBullets").CurrentIntValue;
		WorldVariableTracker.GetWorldVariable("PlayerBullets").SetIntValueIfAllowed(bullet + 50);
		Debug.Log("PlayerBullets");
	}
	
    /////////////////////////// Begin Custom Event Code -- DO NOT EDIT! \\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\

    public virtual void CheckForIllegalCustomEvents() {
		
    }

    public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin) {
      	if (customEventName == "BulletsCurrentCount") {
              if (WorldVariableTracker.IsInitializing) {
                  return;
              }

              bulletCount.text = WorldVariableTracker.GetWorldVariable("PlayerBullets").CurrentIntValue.ToString();          
          }
    }

    public virtual bool SubscribesToEvent(string customEventName) {
      	if (customEventName == "BulletsCurrentCount") {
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
