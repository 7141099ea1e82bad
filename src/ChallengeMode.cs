using UnityEngine;

/// <summary>
/// The challenge mode panel.
/// </summary>
public class ChallengeMode : MonoBehaviour
{
}
