using UnityEngine;

/// <summary>
/// A move star that fades in and out on the level-clear screen.
/// </summary>
public class FadeInOut : MonoBehaviour
{
}
