using UnityEngine;

/// <summary>
/// The daily mission panel.
/// </summary>
public class DailyMission : MonoBehaviour
{
}
