using UnityEngine;

/// <summary>
/// The HUD shown after a level is cleared.
/// </summary>
public class HUDLevelClear : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
