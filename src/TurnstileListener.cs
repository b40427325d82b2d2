/*
 * Lets pause messages switch a turnstile's hit detection: OnPause disables its Collider2D and
 * Killable, and OnResume enables them again.
 */
using com.ootii.Messages;
using DarkTonic.CoreGameKit;
using UnityEngine;

public class TurnstileListener : MonoBehaviour 
{

    void OnEnable()
    {
        MessageDispatcher.AddListener("OnPause", Pause);
        MessageDispatcher.AddListener("OnResume", Resume);
    }

    void OnDisable()
    {
        MessageDispatcher.RemoveListener("OnPause", Pause);
        MessageDispatcher.RemoveListener("OnResume", Resume);
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveListener("OnPause", Pause);
        MessageDispatcher.RemoveListener("OnResume", Resume);
    }

    public void Resume(IMessage message)
    {
        // A turnstile at 1 hit point was switched off by TurnstileKillableListener, so resuming
        // leaves it off.
        if (gameObject.GetComponent<Killable>().CurrentHitPoints == 1)
        {
            return;
        }

        // Each call looks the components up with GetComponent, so the object must carry both.
        gameObject.GetComponent<Collider2D>().enabled = true;
        gameObject.GetComponent<Killable>().enabled = true;
    }

    public void Pause(IMessage message)
    {
        gameObject.GetComponent<Collider2D>().enabled = false;
        gameObject.GetComponent<Killable>().enabled = false;
    }
}
