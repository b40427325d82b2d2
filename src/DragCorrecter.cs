using UnityEngine;

using DoozyUI;

/// <summary>
/// Makes the EventSystem drag threshold grow with screen density so taps on dense screens don't
/// register as drags.
/// </summary>
public class DragCorrecter : MonoBehaviour
{
    // Drag Threshold は高解像度ほど大きい値が適切であるため、機種の解像度から閾値を計算する
    private int dragTH;
    private int baseTH = 6; // 標準値
    private int basePPI = 220; // 標準解像度

	void Start()
    {
        // The multiplication comes before the division so integer math keeps its precision, for
        // example 6 * 440 / 220 = 12. When Screen.dpi is 0, or low enough to give 0, the
        // standard threshold is kept.
        dragTH = baseTH * (int) Screen.dpi / basePPI;
        if (dragTH == 0)
            dragTH = baseTH;

        // Event Systemに値をセット
        UnityEngine.EventSystems.EventSystem stdEventSystem = GetComponent<UnityEngine.EventSystems.EventSystem>();
        if (stdEventSystem)
            stdEventSystem.pixelDragThreshold = dragTH;

    }
}
