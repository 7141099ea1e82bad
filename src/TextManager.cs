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
        // Finds the board each frame, which hides the serialized boardB field inside this method.
        BoardBuilder boardB=(BoardBuilder)GameObject.FindObjectOfType(typeof(BoardBuilder));
        if(boardB.nowHint != null)
        {
            if(boardB.nowHint.oneHint != default(Model.Move) && shaking == false){
                if(GameData.Instance.selectingPackage!=5)
                {
                    // Index = (y-1)*4 + x, so a 4-wide grid starts at row 1; cell (2,3) gives 10.
                    boardB.hintEffect.MoveRing(targetTransforms[((int)boardB.nowHint.oneHint.y1 - 1) * 4 + (int)boardB.nowHint.oneHint.x1],
                                                    targetTransforms[((int)boardB.nowHint.oneHint.y2 - 1) * 4 + (int)boardB.nowHint.oneHint.x2]);
                }
                else
                {
                    // Pack 5 has an extra row 0 whose cells follow at indices from 16.
                    if((int)boardB.nowHint.oneHint.y1 == 0) boardB.hintEffect.MoveRing(targetTransforms[16 + (int)boardB.nowHint.oneHint.x1],
                                                    targetTransforms[((int)boardB.nowHint.oneHint.y2 - 1) * 4 + (int)boardB.nowHint.oneHint.x2]);
                    else if((int)boardB.nowHint.oneHint.y2 == 0) boardB.hintEffect.MoveRing(targetTransforms[((int)boardB.nowHint.oneHint.y1 - 1) * 4 + (int)boardB.nowHint.oneHint.x1],
                                                    targetTransforms[16 + (int)boardB.nowHint.oneHint.x2]);
                    else
                        boardB.hintEffect.MoveRing(targetTransforms[((int)boardB.nowHint.oneHint.y1 - 1) * 4 + (int)boardB.nowHint.oneHint.x1],
                                                    targetTransforms[((int)boardB.nowHint.oneHint.y2 - 1) * 4 + (int)boardB.nowHint.oneHint.x2]);
                }
            }
            else if(boardB.nowHint.oneHint != default(Model.Move)){
                if(GameData.Instance.selectingPackage!=5)
                {
                    // While the count shakes, row 2 maps to 0 with +5 offset; cell (1,3) gives
                    // 4+1+5 = 10.
                    boardB.hintEffect.MoveRing(targetTransforms[((int)boardB.nowHint.oneHint.y1 - 2) * 4 + (int)boardB.nowHint.oneHint.x1 + 5], 
                                                    targetTransforms[((int)boardB.nowHint.oneHint.y2 - 2) * 4 + (int)boardB.nowHint.oneHint.x2 + 5]);
                }
                else
                {
                    if((int)boardB.nowHint.oneHint.y1 == 1) boardB.hintEffect.MoveRing(targetTransforms[16 + (int)boardB.nowHint.oneHint.x1],
                                                    targetTransforms[((int)boardB.nowHint.oneHint.y2 - 2) * 4 + (int)boardB.nowHint.oneHint.x2 + 5]);
                    else if((int)boardB.nowHint.oneHint.y2 == 1) boardB.hintEffect.MoveRing(targetTransforms[((int)boardB.nowHint.oneHint.y1 - 2) * 4 + (int)boardB.nowHint.oneHint.x1 + 5], 
                                                    targetTransforms[16 + (int)boardB.nowHint.oneHint.x2]);
                    else
                        boardB.hintEffect.MoveRing(targetTransforms[((int)boardB.nowHint.oneHint.y1 - 2) * 4 + (int)boardB.nowHint.oneHint.x1 + 5], 
                                                    targetTransforms[((int)boardB.nowHint.oneHint.y2 - 2) * 4 + (int)boardB.nowHint.oneHint.x2 + 5]);

                }   
            } else {
                boardB.hintEffect.Stop();
            }
        }
    }

    /// <summary>
    /// Any positive count enables the shifted ring mapping in Update; zero or less shows "N/A".
    /// </summary>
    public void ShakeHintNum(int n)
    {
        if(n > 0)
            shaking = true;
        else
            shaking = false;
        for(int i = 0; i < 2; i++)
        {
            hintNum[i].transform.localScale = new Vector3(1.22f, 1.22f, 1);
            if(n > 0)
                hintNum[i].text = n.ToString();
            else
                hintNum[i].text = "N/A";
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
    /// Only the last Num and text take effect; the label reads the pack's trueName, a dash, then
    /// Num.
    /// </summary>
    public void UpdateLevel()
    {
        level.Num = 0;
        level.text += "-";
        level.Num += GameData.Instance.LevelSelection;
        level.text = GameData.Instance.packageInfos[GameData.Instance.selectingPackage].trueName;
        level.text += "-";
        // Adds 1 so levels show 1-based.
        level.Num += 1;
        level.UpdateLabel();
    }
    //Correspond to two Hint
    public void UpdateHintNum(int n) 
    {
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
