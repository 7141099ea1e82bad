/*
 * Signs the local user in and reports leaderboard scores through Unity's Social API. Each callback
 * only logs its success flag.
 */
using UnityEngine;

/// <summary>
/// Sign-in and leaderboard scores through the platform's Social API.
/// </summary>
public class GPGSController : Singleton<GPGSController>
{
    /// <summary>
    /// The leaderboard identifier to pass as ReportScore's leaderboard argument.
    /// </summary>
    public const string leaderboard_challenge_leaderboards = "leaderboard_challenge";

    public void Login()
    {
        Social.localUser.Authenticate(delegate(bool success)
        {
            Debug.Log("GPGSController.Login " + success);
        });
    }

    public void ReportScore(int score, string leaderboard)
    {
        Social.ReportScore(score, leaderboard, delegate(bool success)
        {
            Debug.Log("GPGSController.ReportScore " + success);
        });
    }
}
