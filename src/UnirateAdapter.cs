using UnityEngine;

/// <summary>
/// Adapts the event callbacks from UniRate so buttons within the editor can
/// interact with the UniRate API.
/// </summary>
public class UnirateAdapter : MonoBehaviour
{
    private void Awake()
    {
        UniRate.Instance.OnPromptedForRating += OnPromptedForRating;
        UniRate.Instance.OnUserWantReminderToRate += OnUserWantReminderToRate;
    }

    /// <summary>
    /// Removes the same handlers Awake added, so UniRate.Instance stops calling into this component
    /// once it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        UniRate.Instance.OnPromptedForRating -= OnPromptedForRating;
        UniRate.Instance.OnUserWantReminderToRate -= OnUserWantReminderToRate;
    }
 
    public void OnLogEvent()
    {
        UniRate.Instance.LogEvent(true);
    }

    public void ResetEventCount()
    {
        UniRate.Instance.eventCount = 0;
    }

    public void OnPromptedForRating()
    {
        Debug.Log("OnPromptedForRating");
    }
    public void OnUserWantReminderToRate()
    {
        Debug.Log("OnUserWantReminderToRate");
        // Asking for a reminder restarts the logged event count from zero.
        UniRate.Instance.eventCount = 0;
    }
}
