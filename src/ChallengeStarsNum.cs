using UnityEngine;

public class ChallengeStarsNum : MonoBehaviour {
    public TextInOut text;
    bool mStarted = false;
	// Use this for initialization
	void Start () {
	    mStarted = true;
	    OnEnable();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The first enable comes before Start, which shows the high score then; later enables refresh
    /// it.
    /// </summary>
    void OnEnable()
    {
        if (mStarted)
        {
            text.text = GameData.Instance.challengeHighScore.ToString();
        }
    }
}
