using UnityEngine;

/// <summary>
/// The level selection screen; challengePanel is open while a challenge is chosen.
/// </summary>
public class LevelSelection : MonoBehaviour
{
    public GameObject challengePanel;
}
