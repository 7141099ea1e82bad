using UnityEngine;

public class ChallengeStarsNum : MonoBehaviour {
    public TextInOut text;
    bool mStarted = false;
	// Use this for initialization
	void Start () {
	    mStarted = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Skips the first enable because Start has not run yet; later enables refresh the shown high
    /// score.
    /// </summary>
    void OnEnable()
    {
        if (mStarted)
        {
            text.text = GameData.Instance.challengeHighScore.ToString();
        }
    }
}
