/*
 * Shows a UI object for 0.4 seconds on damage, no-ammo and no-grenade messages, registering in
 * OnEnable and removing the listeners when disabled or destroyed. The no-ammo and no-grenade paths
 * also fire a MasterAudio custom event. Only the damage coroutine is tracked.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using com.ootii.Messages;

public class DamageEffectListener : MonoBehaviour {
	
	public GameObject effect;
	public GameObject noammo;
	public GameObject nogrenade;

	/// <summary>
	/// Holds the running damage coroutine so a new hit can stop it.
	/// </summary>
	private Coroutine damage;

	public void OnEnable()
	{
		MessageDispatcher.AddListener("OnTakingDamage", OnTakingDamage);
		MessageDispatcher.AddListener("OnNoAmmo", OnNoAmmo);
		MessageDispatcher.AddListener("OnNoGrenade", OnNoGrenade);
		
	}

	public void OnDisable()
	{
		MessageDispatcher.RemoveListener("OnTakingDamage", OnTakingDamage);
		MessageDispatcher.RemoveListener("OnNoAmmo", OnNoAmmo);
		MessageDispatcher.RemoveListener("OnNoGrenade", OnNoGrenade);
	}

    public void OnDestroy() {
      	MessageDispatcher.RemoveListener("OnTakingDamage", OnTakingDamage);
		MessageDispatcher.RemoveListener("OnNoAmmo", OnNoAmmo);
		MessageDispatcher.RemoveListener("OnNoGrenade", OnNoGrenade);
    }



	public void OnTakingDamage(IMessage message)
	{
		// A later hit stops the earlier hit's coroutine, so the effect shows for the full delay
		// after the last hit.
		if (damage != null) StopCoroutine(damage);
		damage = StartCoroutine(Effect(effect, 0.4f));
	}

	/// <summary>
	/// Turns the object on, waits the given scaled-time delay and turns it off.
	/// </summary>
	private IEnumerator Effect(GameObject effect, float delay) {
		
		effect.SetActive(true);

		yield return new WaitForSeconds(delay);

		effect.SetActive(false);
	}

	public void OnNoAmmo(IMessage message)
	{
		// Not tracked: with repeated messages, the first coroutine to finish hides the object
		// while later ones still wait.
		StartCoroutine(Effect(noammo, 0.4f));
		MasterAudio.FireCustomEvent("OutOfAmmo", transform, true);
	}

	public void OnNoGrenade(IMessage message)
	{
		StartCoroutine(Effect(nogrenade, 0.4f));
		MasterAudio.FireCustomEvent("OutOfGrenade", transform, true);
	}
}
