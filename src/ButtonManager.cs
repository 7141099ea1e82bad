using UnityEngine;

/// <summary>
/// Turns the board's buttons on and off. Each button type names the button object whose tk2dUIItem it
/// turns on or off.
/// </summary>
public class ButtonManager : MonoBehaviour
{
    public enum buttonType
    {
        StartHint,
        StepHint,
        DestroyHint,
        EarnHintHelp,
        ShowLeaderBoard,
        ShowAchievement
    }

    public tk2dUIItem[] items;

    public void SetButton(buttonType type, bool on)
    {
        foreach (tk2dUIItem item in items)
        {
            if (item.gameObject.name == type.ToString())
                item.enabled = on;
        }
    }
}
