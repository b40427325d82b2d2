/*
 * Switches between the bullet and grenade buttons and copies the choice into
 * RotateListener.isBullet. The buttons are disabled at Start and are enabled only between a
 * PlayerSpawn message and an OnPlayerDespawn message. Each selection makes the chosen button
 * non-interactable and the other one interactable. If no RotateListener can be found, the button
 * states still change but no flag is set.
 */
using com.ootii.Messages;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class BulletEquippedListener : MonoBehaviour {

	public Button bullet;
	public Button grenade;

	/// <summary>
	/// Found with FindObjectOfType when null; Unity's null check also reports a destroyed player,
	/// so that player is looked up again.
	/// </summary>
	RotateListener player;
	private bool enable = true;
	

	public void OnEnable()
	{
		MessageDispatcher.AddListener("PlayerSpawn", OnPlayerSpawn);
        MessageDispatcher.AddListener("OnPlayerDespawn", OnPlayerDespawn);
		
	}

	public void OnDisable()
	{
		MessageDispatcher.RemoveListener("PlayerSpawn", OnPlayerSpawn);
		MessageDispatcher.RemoveListener("OnPlayerDespawn", OnPlayerDespawn);
	}

    public void OnDestroy() {
      	MessageDispatcher.RemoveListener("PlayerSpawn", OnPlayerSpawn);
		MessageDispatcher.RemoveListener("OnPlayerDespawn", OnPlayerDespawn);
    }




	public void Start() {

		bullet.enabled = false;
		grenade.enabled = false;
	}

	public void Bullet() {

		grenade.interactable = true;
		bullet.interactable = false;

		if(player == null) {
			player = FindObjectOfType<RotateListener>();
		}
		if(player != null)
		{
			player.isBullet = true;
		} else {
			return;				
		}
	}
	
	public void Grenade() {
		bullet.interactable = true;
		grenade.interactable = false;

		if(player == null) {
			player = FindObjectOfType<RotateListener>();
		}
		if(player != null)
		{
			player.isBullet = false;
		} else {
			return;				
		}
	}


	public void OnPlayerSpawn(IMessage message)
	{
		if(player == null) {
			player = FindObjectOfType<RotateListener>();
		}
			bullet.enabled = true;
			grenade.enabled = true;
		// Every spawn selects bullets again, whatever was chosen before.
		Bullet();
	}


	public void OnPlayerDespawn(IMessage message)
	{
		bullet.enabled = false;
		grenade.enabled = false;
	}
}
