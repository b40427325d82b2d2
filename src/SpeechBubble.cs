/*
 * Shows a random speech-bubble sprite after random delays. A StartSpeechBubble message, or the
 * inspector button, starts RandomTime, which waits between the min and max delay fields, swaps the
 * sprite and then starts itself again. The loop runs until StopSpeechBubble stops every coroutine
 * on this component. Each start adds another independent loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.ootii.Messages;
using EasyEditor;

public class SpeechBubble : MonoBehaviour 
{
    public List<Sprite> speechbubbles;
    public SpriteRenderer renderer;
    public float maximumDelayValue;
    public float manimumDelayValue;

    public void OnEnable()
    {
        MessageDispatcher.AddListener("StartSpeechBubble",OnStartSpeechBubble);
        MessageDispatcher.AddListener("StopSpeechBubble", OnStopSpeechBubble);
    }

    public void OnDisable()
    {
        MessageDispatcher.RemoveListener("StartSpeechBubble", OnStartSpeechBubble);
        MessageDispatcher.RemoveListener("StopSpeechBubble", OnStopSpeechBubble);
    }

    public void OnDestroy()
    {
        MessageDispatcher.RemoveListener("StartSpeechBubble", OnStartSpeechBubble);
        MessageDispatcher.RemoveListener("StopSpeechBubble", OnStopSpeechBubble);
    }

    public void OnStartSpeechBubble(IMessage message)
    {
       StartCoroutine(RandomTime());
    }

    [Inspector]
    public void StartSpeechBubble()
    {
        StartCoroutine(RandomTime());
    }

    public void OnStopSpeechBubble(IMessage message) 
    {
        StopAllCoroutines();
    }

    public void RandomSprite()
    {
        Random.seed = (int)System.DateTime.Now.Ticks;
        // Integer Range excludes the upper bound, so with 4 sprites rand is 0 to 3.
        int rand = Random.Range(0, speechbubbles.Count);

        if (renderer == null)
        {
            return;
        }

        renderer.sprite = speechbubbles[rand];
    }

    IEnumerator RandomTime()
    {
        Random.seed = (int)System.DateTime.Now.Ticks;
        // Float Range includes both ends; with 2 and 5 the wait lies anywhere from 2 to 5 seconds.
        float randomValue = Random.Range(manimumDelayValue, maximumDelayValue);
        yield return new WaitForSeconds(randomValue);
        RandomSprite();
        StartCoroutine(RandomTime());
    }
}
