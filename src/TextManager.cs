/*
 * Runs the game's labels and the hint ring. Every frame it finds the BoardBuilder and moves the
 * ring between the two cells of the current hint, or stops the ring when there is no hint. Other
 * methods write the move, level and hint counts to TextInOut labels, and StartFade and StopFade
 * set fadeTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TextManager : MonoBehaviour {
    public BoardBuilder boardB;
    public TextInOut level;
    public TextInOut move;
    public TextInOut[] hintNum;
    public TextInOut challengeHint;
    public HintAdd hintAddEffect;
    public GameObject hint;
    public GameObject[] stars;
    public FadeInOut[] moveStar;
    public float fadePeriod;
    public float starShowTime;
    public DailyMission dailyMission;
    public AudioClip purchaseAudio;
    public Shop earnHint;

    private float fadeTime;
    public Transform[] targetTransforms;
    private bool shaking = false;
	
	// Update is called once per frame
	void Update () {
        BoardBuilder boardB=(BoardBuilder)GameObject.FindObjectOfType(typeof(BoardBuilder));
        if(boardB.nowHint != null)
        {
            // For a class type, default is null, so a cleared oneHint stops the ring.
            if(boardB.nowHint.oneHint != default(Model.Move)){
                boardB.hintEffect.MoveRing(Target(boardB.nowHint.oneHint.x1, boardB.nowHint.oneHint.y1),
                                                Target(boardB.nowHint.oneHint.x2, boardB.nowHint.oneHint.y2));
            } else {
                boardB.hintEffect.Stop();
            }
        }
    }

    /// <summary>
    /// The ring's target of a cell: rows 1 to 4 at (y-1)*4 + x, row 0 after them at 16 + x.
    /// </summary>
    private Transform Target(int x, int y)
    {
        return targetTransforms[y == 0 ? 16 + x : (y - 1) * 4 + x];
    }

    /// <summary>
    /// Shows n on both hint labels, or "N/A" when it is zero or less.
    /// </summary>
    public void ShakeHintNum(int n)
    {
        if(n > 0)
            shaking = true;
        else
            shaking = false;
        for(int i = 0; i < 2; i++)
        {
            // Every call enlarges both labels to 1.22 times their size.
            hintNum[i].transform.localScale = new Vector3(1.22f, 1.22f, 1);
            if(n > 0)
                hintNum[i].text = n.ToString();
            else
                hintNum[i].text = "N/A";
            // Refreshes the label through Invoke with no delay rather than calling UpdateLabel
            // directly.
            hintNum[i].Invoke("UpdateLabel", 0);
        }
    }

	IEnumerator OutIn() {
		yield return StartCoroutine(challengeHint.Out());
		yield return StartCoroutine(challengeHint.In());
		yield break;
	}

    private void SetStars(int n)
    {
        // Turns on the first n stars, so n must not exceed stars.Length.
        for(int i=0; i<n; i++)
        {
            stars[i].SetActive(true);
        }
    }

    public void StartFade(){
        fadeTime=0;
    }

    public void StopFade(){
        fadeTime=-1;
    }

    public void UpdateMove()
    {
        move.Num = boardB.move;
        move.UpdateLabel();
    }

    /// <summary>
    /// The label ends as the pack's trueName followed by "-", with Num set to the level index plus
    /// one. For example, LevelSelection 4 shows as 5.
    /// </summary>
    public void UpdateLevel()
    {
        level.Num = 0;
        level.text += "-";
        level.Num += GameData.Instance.LevelSelection;
        level.text = GameData.Instance.packageInfos[GameData.Instance.selectingPackage].trueName;
        level.text += "-";
        level.Num += 1;
        level.UpdateLabel();
    }
    //Correspond to two Hint
    public void UpdateHintNum(int n) 
    {
        // In challenge mode both hint labels are hidden; otherwise each one shows n.
        for(int i = 0; i < 2; i++)
        {
            if(boardB.isChallengeMode == true)
                hintNum[i].gameObject.SetActive(false);
            else
            {
                hintNum[i].Num=n;
                hintNum[i].UpdateLabel();
            }
        }
    }
}
