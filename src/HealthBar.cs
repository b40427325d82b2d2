/*
 * Shows remaining lives as a row of images. On each Lives event outside initialization it hides
 * every image, then enables the first N, where N is the current Lives value.
 */
using DarkTonic.CoreGameKit;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour, ICgkEventReceiver {
	public List<Image> sprites;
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
		
	}
	public virtual void CheckForIllegalCustomEvents() {}

	public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
	{
		if (customEventName == "Lives")
		{
			if (WorldVariableTracker.IsInitializing) {
				// treats initial variables being set as silent
				return;
			}
			int currLives = WorldVariableTracker.GetWorldVariable("Lives").CurrentIntValue;

			// Hiding all first clears images left on from a higher earlier count.
			for(int i = 0; i < sprites.Count; i++){
				sprites[i].enabled = false;
			}

			// Indexes sprites directly, so Lives must not exceed sprites.Count. For example, 3
			// lives with 5 images shows images 0 to 2. Zero or negative lives leave all images
			// hidden.
			for(int i = 0; i < currLives; i++){
				sprites[i].enabled = true;
			}
		}
	}

	public virtual bool SubscribesToEvent(string customEventName)
	{
		if (customEventName == "Lives")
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
