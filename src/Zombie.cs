/*
 * Runs one pooled zombie: it walks a path through the PathSwitcher's move, stops at turnstiles and
 * wears them down, and takes a hit when tapped while bullets remain. Pause and Resume messages set
 * isGamePause, which blocks turnstile damage, and switch the collider and Killable off and on.
 * DespawnAllZombie returns an active zombie to the pool and lowers the TotalNumberOfZombiesPerWave
 * world variable by one. Message and touch handlers are added in OnEnable and removed in OnDisable
 * and OnDestroy. OnSpawned must find the RotateListener before any touch reaches On_TouchStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using com.ootii.Messages;

using HedgehogTeam.EasyTouch;

using DarkTonic.MasterAudio;
using DarkTonic.CoreGameKit;


public class Zombie : MonoBehaviour 
{
	[SerializeField] public Killable killable;
	[SerializeField] public PathSwitcher pathswither;

	private RotateListener player;

    private bool isGamePause;

    /// <summary>
    /// Shared by every OnTriggerStay2D call, so it carries across physics steps and between
    /// turnstiles; it climbs from 1 to 10, then drops back to 0.
    /// </summary>
    private int counter;

    private void OnSpawned()
	{
		player = GameObject.FindObjectOfType<RotateListener>();
	}

	private void OnEnable()
	{
        MessageDispatcher.AddListener("DespawnAllZombie", DespawnThisZombie);
        MessageDispatcher.AddListener("OnPause", Pause);
        MessageDispatcher.AddListener("OnResume", Resume);
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    private void OnDisable()
    {
        MessageDispatcher.RemoveListener("DespawnAllZombie", DespawnThisZombie);
        MessageDispatcher.RemoveListener("OnPause", Pause);
        MessageDispatcher.RemoveListener("OnResume", Resume);
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    private void OnDestroy()
    {
        MessageDispatcher.RemoveListener("DespawnAllZombie", DespawnThisZombie);
        MessageDispatcher.RemoveListener("OnPause", Pause);
        MessageDispatcher.RemoveListener("OnResume", Resume);
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "turnstile")
        {
            pathswither.move.Pause();
        }
    }

    public void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "turnstile")
        {
            // Paused on every stay as well as on enter, so the zombie keeps stopping while it
            // touches the turnstile even after something else resumes it, until the turnstile is
            // down to one hit point and the zombie walks on.
            if (col.GetComponent<Killable>().CurrentHitPoints > 1)
            {
                pathswither.move.Pause();
            }
            if (isGamePause)
            {
                return;
            }
            if (LevelSettings.IsGameOver)
            {
                return;
            }
            // The loop runs once per turnstile hit point on each stay, and every tenth step queues
            // one delayed hit. With 3 hit points the counter reads 3, 6 and 9 after three stays
            // and reaches 10 early in the fourth, so about one hit is queued per four stays;
            // turnstiles with more hit points get hits queued faster.
            for (int i = 0; i < col.gameObject.GetComponent<Killable>().CurrentHitPoints; i++)
            {
                counter++;
                if (counter == 10)
                {
                    counter = 0;
                    // A turnstile down to one hit point gets no more queued hits; the zombie
                    // resumes and stops counting for this stay.
                    if (col.GetComponent<Killable>().CurrentHitPoints == 1)
                    {
                        pathswither.move.Resume();
                        break;
                    }
                    StartCoroutine(TakeDamageTurnstile(col));
                }
            }
        }
    }

    /// <summary>
    /// The 1 damage lands three seconds later, so several queued coroutines can still hit after the
    /// zombie has moved on. The hit that finds one hit point breaks the turnstile, which turns its
    /// Killable off, so no later hit lands.
    /// </summary>
    private IEnumerator TakeDamageTurnstile(Collider2D col)
    {
        yield return new WaitForSeconds(3f);
        col.GetComponent<Killable>().TakeDamage(1);
    }

    public void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "turnstile")
        {
            pathswither.move.Resume();
        }
    }

    public void On_TouchStart(Gesture gesture)
    {
        if (LevelSettings.IsGameOver)
        {
            return;
        }
        if (player.isBullet)
        {
            // With no bullets left the tap does nothing; this handler reads the bullet count but
            // does not lower it.
            if (WorldVariableTracker.GetWorldVariable("PlayerBullets").CurrentIntValue == 0)
            {
                return;
            }
            // Every zombie receives every touch, so only the zombie whose Killable object was
            // picked takes the hit.
            if (gesture.pickedObject == killable.gameObject)
            {
                killable.TakeDamage(1);
            }
        }
        else if (!player.isBullet)
        {
            if (WorldVariableTracker.GetWorldVariable("Grenade").CurrentIntValue == 0)
            {
                return;
            }
        }
    }
    
    public void DespawnThisZombie(IMessage message)
	{
		// Zombies already back in the pool are skipped, so the count drops once for each zombie
		// that is actually despawned.
		if(gameObject.activeInHierarchy)
		{
			PoolBoss.Despawn(transform);
			int totalZombie = WorldVariableTracker.GetWorldVariable("TotalNumberOfZombiesPerWave").CurrentIntValue;
			WorldVariableTracker.GetWorldVariable("TotalNumberOfZombiesPerWave").SetIntValueIfAllowed(totalZombie - 1);
		}
	}

	public void Resume(IMessage message)
	{
        isGamePause = false;
		GetComponent<Collider2D>().enabled = true;
		GetComponent<Killable>().enabled = true;
	}

	public void Pause(IMessage message)
	{
        isGamePause = true;
		GetComponent<Collider2D>().enabled = false;
		GetComponent<Killable>().enabled = false;
	}
}
