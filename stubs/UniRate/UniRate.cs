// Small replacement for the UniRate rating prompt: counts events, prompts at the threshold; the host gives the player's answer.
using System;
using UnityEngine;

public class UniRate
{
    static UniRate instance;
    static UniRate() { Engine.Resetting += () => instance = null; }

    public static UniRate Instance
    {
        get { return instance ?? (instance = new UniRate()); }
    }

    public int eventCount;
    public int eventsUntilPrompt = 10;
    // True while the rating prompt is on screen.
    public bool isPrompting;

    public event Action OnPromptedForRating;
    public event Action OnUserWantReminderToRate;

    public void LogEvent(bool canPrompt)
    {
        eventCount++;
        if (canPrompt && !isPrompting && eventCount >= eventsUntilPrompt)
        {
            isPrompting = true;
            if (OnPromptedForRating != null)
                OnPromptedForRating();
        }
    }

    // Host: the player answers the prompt with "remind me later".
    public void RemindLater()
    {
        isPrompting = false;
        if (OnUserWantReminderToRate != null)
            OnUserWantReminderToRate();
    }
}
