/*
 * Continue disables the button only when coins are below 100; nothing here re-enables it.
 */
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class ContinueListener : MonoBehaviour {

	public Button continueButton;

	private void OnEnable() {
    }

    void OnDisable() {

    }

    void OnDestroy() {

    }

	public void Continue() {

		int coin = WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue;

		if(coin < 100) {
			continueButton.interactable = false;
		}
	}
}
