using UnityEngine;

/// <summary>
/// Reports the achievement of each cleared level through the platform's Social API.
/// </summary>
public class AchievementController : Singleton<AchievementController>
{
    /// <summary>
    /// Clearing level n (counted from 0) completes the achievement "level_" + (n + 1).
    /// </summary>
    public void achivementUpdate(int level)
    {
        Social.ReportProgress("level_" + (level + 1), 100.0, delegate(bool success)
        {
            Debug.Log("AchievementController " + success);
        });
    }
}
