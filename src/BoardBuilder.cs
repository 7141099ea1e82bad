/*
 * Runs one play session on the board. It loads the chosen pack and level, builds the blocks from
 * the level's box list in a coroutine, and resets the move counter, overlays and buttons at each
 * start, reset and next-level step. Hints come from Board.HintSolve and are shown through one Hint
 * object that is reused from board to board. Reactor reports each settled board to BoardSettled,
 * which ends the level, moves on to the next challenge, or ends the game when blocks remain but no
 * move is found. Shared state lives in GameData.Instance (selected pack and level, challenge
 * counters, progress) and in the cached Board and BoardBlock components, which Start and the build
 * coroutines fetch before other methods use them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model;

/// <summary>
/// The BoardBuilder responses to display every block in current level.
/// </summary>
public partial class BoardBuilder : MonoBehaviour
{
    public Transform boardField;
    /// <summary>
    /// Index into GameData.Instance.levels. Awake and Start set it from selectingPackage, and
    /// PlayLevel, RandomChallenge and PlayNext change it.
    /// </summary>
    public int package;
    public int level;
    /// <summary>
    /// Sets where OutsideInOutBuild splits the boxes. The first half covers indices 0 to
    /// (blockNum-1)/2 and the second half the rest.
    /// </summary>
    public int blockNum;
    /// <summary>
    /// Count of moves on the current board, raised by OneMove. In challenge mode it is also the
    /// score compared against challengeHighScore.
    /// </summary>
    public int move;
    public GameObject hudManager;
    public TextManager textManager;

    //offering a hint
    public bool hinting;
    /// <summary>
    /// Type of the box being placed. It is set just before each PlaceNextBox call so that
    /// BoardBlock can read it.
    /// </summary>
    public int blockTypes;
    public Hint hintPrefab;
    /// <summary>
    /// The single Hint object on screen. StartHint or StepHint create it from hintPrefab, or
    /// PlayChallenge finds it by tag. When its oneHint is null, TextManager stops the hint ring.
    /// </summary>
    public Hint nowHint;

    //game over flag
    public GameObject gameover;
    public GameObject levelclear;

    public HUDLevelClear hudLevelClear;

    //disable buttons or make the button can only be used at certain mode
    public ButtonManager.buttonType[] buttons;
    /// <summary>
    /// Toggled by SetButtons only while isChallengeMode is true, in addition to buttons.
    /// </summary>
    public ButtonManager.buttonType[] challageButtons;
    public ChallengeMode challenge;

    public bool isChallengeMode;
    public LevelSelection ls;

	public tk2dUIToggleButton[] guides;

    public bool isWaiting;

    public HintEffect hintEffect;

    /// <summary>
    /// Pool of sprite types that TypeRandom cycles through. If it is null, TypeRandom does nothing.
    /// </summary>
    public int[] typeSwitch;

    /// <summary>
    /// Set by BoardSettled once the board is empty, so that later settle reports are ignored until
    /// Build or Reset clears it.
    /// </summary>
    private bool isLevelClear;
    int testTile = 12;
    private Model.Move[] hints;
    private GameData _data;
    private Board _board;
    private BoardBlock _bb;
    private ButtonManager _bm;
    private PackageSelection _ps;
    private bool noMove;

	// Use this for initialization
	void Awake ()
    {
		package=GameData.Instance.selectingPackage;
		// A pack's guide shows until LevelClear has counted five clears of that pack under the
		// PlayerPrefs key "Guide" plus the pack number. Only packs 2, 3 and 6 have a guide toggle.
		if(PlayerPrefs.GetInt("Guide" + package.ToString()) < 5)
		    Guiding();
	}

	void Guiding() {
		switch(package) {
		case 2:
			guides[0].IsOn = true;
			break;
		case 3:
			guides[1].IsOn = true;
			break;
		case 6:
			guides[2].IsOn = true;
			break;
		default :
			break;
		}
	}

	/// <summary>
	/// Build  board of the current level.
	/// </summary>
    public void Build(bool outsideIn = true, bool needShuffle = true)
    {
		if(outsideIn == true)
		{
			StartCoroutine(OutsideInBuild());
		}
		else
		{
			StartCoroutine(OutsideInOutBuild());
		}
		if(textManager!=null)textManager.UpdateLevel();
		// Clearing the flag here makes BoardSettled react to the new board.
		isLevelClear = false;
		hudLevelClear.gameObject.SetActive(false);
		// The last board's hint goes with it.
		if(nowHint!=null) nowHint.oneHint = null;
		// While the challenge panel is open, every child of the object named "RightBoard" is
		// destroyed before the new board fills.
		if(ls.challengePanel.activeInHierarchy == true){
			Transform challengeRightBoard=GameObject.Find("RightBoard").transform;
			for(int i=0;i<challengeRightBoard.childCount;i++){
				Transform temp=challengeRightBoard.GetChild(i);
				Destroy(temp.gameObject);
			}
		}
		// Only the outside-in build shuffles. By this point OutsideInBuild has run BoardInit and
		// is still in its first 0.05 s wait, so no box has been placed yet.
		if(outsideIn)
		{
			if(needShuffle)
			{
				Utils.Shuffle(_board.matrix);
				Utils.Shuffle(_bb.matrix);
				// The shuffled blocks are drawn at their new cells.
				for(int x=0;x<_board.matrix.Length;x++)
					for(int y=0;y<_board.matrix[x].Length;y++)
						_board.UpdateBlock(_board.matrix[x][y], x, y);
			}
		}
		 
    }

	/// <summary>
	/// Places the boxes in two halves, 0.1 s apart, with a 0.5 s pause and a second BoardInit
	/// between the halves. For example, with blockNum 7 it places boxes 0 to 3, pauses, then places
	/// boxes 4 to 6. The first box is placed at once, before the first wait.
	/// </summary>
	IEnumerator OutsideInOutBuild()
	{
		_bb=(BoardBlock)GetComponent("BoardBlock");
		_board=(Board)GetComponent("Board");
		_board.BoardInit();

		int temp;
		// blockNum is restored from temp on every step so that PlaceNextBox cannot change the loop
		// bounds partway.
		temp=blockNum;
		for(int i=0;i<=(blockNum-1)/2;i++)
		{
			blockNum=temp;
			blockTypes=GameData.Instance.levels[package][level].boxes[i].type;
			_bb.PlaceNextBox();
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.5f);
		_bb=(BoardBlock)GetComponent("BoardBlock");
		_board=(Board)GetComponent("Board");
		_board.BoardInit();

		for(int i=(blockNum-1)/2+1;i<blockNum;i++)
		{
			blockNum=temp;
			blockTypes=GameData.Instance.levels[package][level].boxes[i].type;
			_bb.PlaceNextBox();
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// One block is placed per box every 0.05 s, the first after 0.05 s, so that Build shuffles the cells
	/// before any is placed; blockTypes carries each box type to PlaceNextBox.
	/// </summary>
	IEnumerator OutsideInBuild()
	{
		_bb=(BoardBlock)GetComponent("BoardBlock");
		_board=(Board)GetComponent("Board");
		_board.BoardInit();
		foreach(Box temp in GameData.Instance.levels[package][level].boxes)
		{
			yield return new WaitForSeconds(0.05f);
			blockTypes=temp.type;
			_bb.PlaceNextBox();
		}
	}

    /// <summary>
    /// Recolours every cell where both matrices hold a block. It draws types from a shuffled copy
    /// of typeSwitch, starting at a random index and wrapping to 0 at the end. With three types and
    /// a start index of 2, successive cells get types[2], types[0], types[1] and so on. Because it
    /// works on a copy, typeSwitch itself keeps its order.
    /// </summary>
    void TypeRandom()
    {
        if (typeSwitch == null) return;
        int[] types = new int[typeSwitch.Length];
        System.Array.Copy(typeSwitch, types, typeSwitch.Length);
        Utils.Shuffle(types);
        int index = Random.Range(0, types.Length);
        for (int x = 0; x < _board.matrix.Length; ++x)
        {
            for (int y = 0; y < _board.matrix[x].Length; ++y)
            {
                if (_board.matrix[x][y] != null && _bb.matrix[x][y]!=null)
                {
                    _bb.matrix[x][y].baseSprite.SetSprite(_board.matrix[x][y].name(types[index]), "block"); 
                    _bb.matrix[x][y].frame.UploadSpriteData();
                    ++index;
                    if (index >= types.Length) index = 0;
                }
            }
        }
    }

    //Hint
    public void StartHint()
    {
        if(nowHint==null)
            nowHint=(Hint)Instantiate(hintPrefab, hintPrefab.transform.position, hintPrefab.transform.rotation);
        hints=_board.HintSolve();
        if(hints.Length==0)
        {
            IsGameOver();
        }
        else
        {
            nowHint.board=_board;
            nowHint.oneHint = hints[0];
            nowHint.newSprite.scale=new Vector3(1f/_board.columns, 1f/_board.rows, 0.001f);
            nowHint.UpdatePosition(hints[0]);
            hinting=false;
        }
    }

    /// <summary>
    /// Follows the same hint path as StartHint but expects nowHint to exist already, which StepHint
    /// makes sure of before calling it.
    /// </summary>
    void HintNow()
    {
        Model.Move[] hints=_board.HintSolve();
        if(hints.Length==0)
        {
            IsGameOver();
            return;
        }
        float time = Time.realtimeSinceStartup;
        while(Time.realtimeSinceStartup - time < 2){}
        nowHint.board=_board;
        nowHint.oneHint = hints[0];
        nowHint.newSprite.scale=new Vector3(1f/_board.columns, 1f/_board.rows, 0.001f);
        nowHint.UpdatePosition(hints[0]);
        hinting=false;
        
    }
    //Leaderboard
    public void ShowLeaderBoard(){
        if(isChallengeMode==true){
            if(Social.localUser.authenticated){
                Social.ShowLeaderboardUI();
            } else {
                GPGSController.Instance.Login();
            }
        } else {
		    AppFlood.CreateInstance().ShowLeaderBoardWall();
        }
    }

    //Achievement
    public void ShowAchievement(){
        if(Social.localUser.authenticated){
            Social.ShowAchievementsUI();
        } else {
            GPGSController.Instance.Login();
        }
    }

    /// <summary>
    /// Each BuyHintsN button adds N hints and passes its own transform as the start of the effects,
    /// together with the matching "BuyHintK" tag.
    /// </summary>
    public void BuyHints5(tk2dUIItem button)
    {
        BuyHints(5, button.transform,"BuyHint1");
    }

    public void BuyHints27(tk2dUIItem button)
    {
        BuyHints(27, button.transform,"BuyHint2");
    }
    public void BuyHints60(tk2dUIItem button)
    {
        BuyHints(60, button.transform,"BuyHint3");
    }
    public void BuyHints150(tk2dUIItem button)
    {
        BuyHints(150, button.transform,"BuyHint4");
    }
    public void BuyHints300(tk2dUIItem button)
    {
        BuyHints(300, button.transform,"BuyHint5");
    }
    private void BuyHints(int num)
    {
        BuyHints(num, transform,"BuyHint");
    }
    /// <summary>
    /// Adds num to the board's hint count at once, then spawns num HintAdd effects. Each effect
    /// starts at showHint, heads for this object and is parented next to the object carrying
    /// tagName, so that tag must exist in the scene. The hint label is refreshed on every pass of
    /// the loop.
    /// </summary>
    private void BuyHints(int num, Transform showHint, string tagName)
    {
        _board.hintsNum+=num;

        HintAdd hintAdd;
        for(int i=0; i<num; i++)
        {
            GameObject tempGo=GameObject.FindGameObjectWithTag(tagName);
            Transform tempTrans=tempGo.transform;
            hintAdd=(HintAdd)Instantiate(textManager.hintAddEffect);
            hintAdd.target=transform;
            hintAdd.startTransform=showHint;
            hintAdd.transform.parent=tempTrans.parent;
            hintAdd.num=-1;

            textManager.ShakeHintNum(_board.hintsNum);
        }
    }

    public void EarnHintHelp(){
        textManager.earnHint.gameObject.SetActive(true);
    }

    public void Review()
    {
        _board.Review();
    }

    public void Share()
    {
		CustomerData.instance.ShareToFriend();
    }

    public void RemoveAds()
    {
        _board.RemoveAD();
    }

    /// <summary>
    /// Makes sure nowHint exists, then HintEffect places a ring under this object's child named
    /// "Hint(Clone)" and computes the hint after 0.5 s.
    /// </summary>
    public void StepHint()
    {
        isWaiting=false;
        if(nowHint==null)
            nowHint=(Hint)Instantiate(hintPrefab, hintPrefab.transform.position, hintPrefab.transform.rotation);
        StartCoroutine(HintEffect());
    }

    IEnumerator HintEffect()
    {
		GameObject hint = (GameObject)Instantiate(hintEffect.gameObject);
		hint.transform.parent=transform.FindChild("Hint(Clone)");
		hint.transform.localPosition = new Vector3(0, 0, -1);
		hint.transform.localRotation = Quaternion.identity;
		hint.transform.localScale = new Vector3(.9f, .9f, 1);
        yield return new WaitForSeconds(0.5f);
        HintNow();
        yield return new WaitForSeconds(0.5f);
    }

    public void DestroyHint()
    {
        DestroyHint(nowHint.oneHint.x1, nowHint.oneHint.y1,nowHint.oneHint.x2,nowHint.oneHint.y2);
    }
    /// <summary>
    /// Returns both cells of a move to their plain look: the sprite of their current type, white
    /// colour, their original rotation and a scale of 50/75 (about 0.667). The parameterless form
    /// reads nowHint.oneHint, so a current hint must be set.
    /// </summary>
    public void DestroyHint(int x1, int y1, int x2, int y2)
    {
        _bb.matrix[x1][y1].gameObject.GetComponent<BoardBlock>().baseSprite.SetSprite(_board.matrix[x1][y1].name(_board.matrix[x1][y1].type), "block");
        _bb.matrix[x2][y2].gameObject.GetComponent<BoardBlock>().baseSprite.SetSprite(_board.matrix[x2][y2].name(_board.matrix[x2][y2].type), "block");

        _bb.matrix[x1][y1].gameObject.GetComponent<tk2dSprite>().color = Color.white;
        _bb.matrix[x2][y2].gameObject.GetComponent<tk2dSprite>().color = Color.white;

        _bb.matrix[x1][y1].baseSprite.transform.localRotation=_bb.matrix[x1][y1].gameObject.GetComponent<Block>().originalRotation;
        _bb.matrix[x2][y2].baseSprite.transform.localRotation=_bb.matrix[x2][y2].gameObject.GetComponent<Block>().originalRotation;
        _bb.matrix[x1][y1].gameObject.GetComponent<tk2dSprite>().scale = new Vector3(50f / 75f, 50f / 75f, 0.001f);
        _bb.matrix[x2][y2].gameObject.GetComponent<tk2dSprite>().scale = new Vector3(50f / 75f, 50f / 75f, 0.001f);
    }


    /// <summary>
    /// Caches Board and BoardBlock and reads the selected pack and level. StartHint, BoardSettled
    /// and DestroyHint depend on these caches.
    /// </summary>
    void Start()
    {
        _bb=(BoardBlock)GetComponent("BoardBlock");
        _board=(Board)GetComponent("Board");
        package=GameData.Instance.selectingPackage;
        level=GameData.Instance.LevelSelection;
    }

    /// <summary>
    /// Starts a normal level: it stores the level as the selection, leaves challenge mode, hides
    /// both overlays, zeroes the move count, enables the buttons and builds with a shuffle.
    /// </summary>
    public void PlayLevel(int pack, int lvl)
    {
        package=pack;
        level=lvl;
        GameData.Instance.selectingPackage=package;
        GameData.Instance.LevelSelection=level;
        isChallengeMode = false;
        gameover.SetActive(false);
        levelclear.SetActive(false);
        move=0;
        textManager.move.text=move.ToString();
        EnableButon();
        Build();
    }

    /// <summary>
    /// When challengeStars is 1 or 2, the "VarietyText" object shows only its child 0 or child 1
    /// respectively.
    /// </summary>
    public void PlayChallenge(){
        isChallengeMode=true;
        GameObject varietyText=GameObject.FindGameObjectWithTag("VarietyText");
        if(GameData.Instance.challengeStars==1||GameData.Instance.challengeStars==2){
            varietyText.SetActive(true);
            varietyText.transform.GetChild(0).gameObject.SetActive(false);
            varietyText.transform.GetChild(1).gameObject.SetActive(false);
            if(GameData.Instance.challengeStars==1) {
                varietyText.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if(GameData.Instance.challengeStars==2) {
                varietyText.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
        nowHint=GameObject.FindGameObjectWithTag("Hint").GetComponent<Hint>();
        gameover.SetActive(false);
        levelclear.SetActive(false);
        EnableButon();
        RandomChallenge();
    }

    /// <summary>
    /// Challenges 0 and 1 are levels 0 and 1 of pack 8. Later challenges draw pack 4 to 7 and level
    /// 0 to 4, since the integer Random.Range excludes its upper bound.
    /// </summary>
    private void RandomChallenge(){

        if(GameData.Instance.challengeLevel==0){
            package=8;
            level=0;
        } else if(GameData.Instance.challengeLevel==1){
            package=8;
            level=1;
        } else {
            package=Random.Range(4,8);
            level=Random.Range(0,5);
        }
        // A locked draw is replaced by a draw over every pack and level, and the loop stops only
        // when an unlocked level comes up.
        while(GameData.Instance.IsUnlocked(package, level)==false)
        {
            package = Random.Range(0, GameData.Instance.packageNames.Length);
            level = Random.Range(0, GameData.Instance.levels[package].Length);
        }
        gameover.SetActive(false);
        // Saves progress through scoreUpdate, which also marks level 0 of pack 0 as unlocked.
        GameData.Instance.scoreUpdate(0,0);
        UpdateChallengeMove();
        EnableButon();
        Build();
    }

    private void UpdateChallengeMove()
    {
        move=0;
        textManager.move.text=move.ToString();
    }

    /// <summary>
    /// Sends challengeHighScore to the challenge leaderboard, shows the game-over overlay and
    /// disables the buttons.
    /// </summary>
    public void ChallengeOver()
    {
        GPGSController.Instance.ReportScore(GameData.Instance.challengeHighScore, GPGSController.leaderboard_challenge_leaderboards);
        gameover.SetActive(true);
        DisableButon();
    }

    public void MoreGames(){
        AppFlood.CreateInstance().BuyHint();
    }

    /// <summary>
    /// Marks the current level unlocked and saves progress, then zeroes the move count and its
    /// label.
    /// </summary>
    private void UpdateLevelMove()
    {
        GameData.Instance.scoreUpdate(package, level);
        GameData.Instance.scoreUpdate(package, level);
        move=0;
        textManager.move.text=move.ToString();
    }

    /// <summary>
    /// Rebuilds the same board without a shuffle, through the two-half build.
    /// </summary>
    public void Reset()
    {
		isLevelClear = false;
        gameover.SetActive(false);
        levelclear.SetActive(false);
        if(isChallengeMode==false)  
            UpdateLevelMove();
        else
            UpdateChallengeMove();
        EnableButon();
        Build(false);
    }

    /// <summary>
    /// In challenge mode a new random challenge follows. Otherwise the next level comes next; past
    /// a pack's last level it moves to level 0 of the next pack, wrapping to pack 0 after the last.
    /// For example, level 4 of a pack with five levels leads to pack+1, level 0.
    /// </summary>
    public void PlayNext()
    {
        if(isChallengeMode==true)
        {
            UpdateChallengeMove();
            RandomChallenge();
            textManager.ShakeHintNum(_board.hintsNum);
        }
        else
        {
            level++;
            // Repeating the check also skips any pack that has no levels.
            while(GameData.Instance.levels[package].Length <= level)
            {
                level = 0;
                package++;
                if(GameData.Instance.packageNames.Length <= package) package = 0;
            }
            GameData.Instance.selectingPackage=package;
            GameData.Instance.LevelSelection=level;
            Reset();
        }
    }

    /// <summary>
    /// In challenge mode the move count is the score, so every move that beats challengeHighScore
    /// raises it and saves progress.
    /// </summary>
    public void OneMove()
    {
        ++move;
        textManager.move.text=move.ToString();

        if(isChallengeMode==true)
        {
            if(GameData.Instance.challengeHighScore<move)
            {
            	GameData.Instance.challengeHighScore=move;
            	GameData.Instance.scoreUpdate(0,0);
			}
        }
    }

    /// <summary>
    /// Only the first cleared challenge sets challengeStars to 1 and shows VarietyText; later
    /// clears leave both as they are.
    /// </summary>
    public void ChallengeClear()
    {
        if(GameData.Instance.challengeStars==0){
            GameObject varietyText=GameObject.FindGameObjectWithTag("VarietyText");
            varietyText.SetActive(true);
            GameData.Instance.challengeStars=1;
        }
    }

    /// <summary>
    /// Shows the clear overlay, reports the level to achievements, unlocks the level and saves,
    /// starts the star fade and disables the buttons.
    /// </summary>
    private void LevelClear()
    {
        levelclear.SetActive(true);
        AchievementController.Instance.achivementUpdate(level);
        UpdateLevelMove();
        textManager.StartFade();
        DisableButon();
		AppFlood.CreateInstance().SpendPoints(5);
		// Packs 2, 3 and 6 count one more clear toward the guide limit that Awake checks.
		if(GameData.Instance.selectingPackage == 3 
			   || GameData.Instance.selectingPackage == 6
			   || GameData.Instance.selectingPackage == 2) {
			PlayerPrefs.SetInt("Guide" + GameData.Instance.selectingPackage.ToString(), PlayerPrefs.GetInt("Guide" + GameData.Instance.selectingPackage.ToString()) + 1);
			Debug.Log(PlayerPrefs.GetInt("Guide" + GameData.Instance.selectingPackage.ToString()));
		}
    }

    /// <summary>
    /// Hides the three move stars, then shows the level-clear HUD.
    /// </summary>
    public void LevelClearEnd()
    {
        textManager.StopFade();
        for(int i=0; i<3; i++)
            textManager.moveStar[i].gameObject.SetActive(false);
        hudLevelClear.Show();
    }

    /// <summary>
    /// In challenge mode the leaderboard opens first, but only when the level label is not empty.
    /// </summary>
    public void IsGameOver()
    {
        if(isChallengeMode==true)
        {
            if(textManager.level.text!="")
                ShowLeaderBoard();
            ChallengeOver();
        }
        else
        {
            gameover.SetActive(true);
            DisableButon();
        }
    }

    public void Restore()
    {
        textManager.move.text=move.ToString();
    }

    public void OpenOfferWall() {
		AppFlood.OpenOfferWall("Walls", "");
	}

    /// <summary>
    /// Shares the file ScreenShot.png through ShareManager under the given identifier.
    /// </summary>
    void ShareScreenshot(string identifier)
    {
        ShareManager sm=ShareManager.CreateInstance();
        AppSharingContent asc =new AppSharingContent();
        asc.AddPhoto("ScreenShot.png");
        sm.ShareContent(identifier, asc);
    }

    /// <summary>
    /// Under the channel tag "wdj" the image goes through WeChatController; other channels go
    /// through ShareScreenshot.
    /// </summary>
    public void ShareToWeixin() {
        if(GameManager.ChanelTag == "wdj") {
			WeChatController.shareImage("ScreenShot.png");
		} else {
			ShareScreenshot("WechatTimelineConversion");
		}
    }

    /// <summary>
    /// Reactor calls this once the board has settled after a swap. A cleared board ends the level; in
    /// challenge mode it counts the cleared challenge and the next one follows. Blocks left with no swap
    /// that makes a run end the game.
    /// </summary>
    public void BoardSettled()
    {
        if(isLevelClear) return;
        // Every cell is read, so each must hold a Block, with empty cells having type 0. The first
        // non-empty block ends the scan: the board is not clear, and the game ends only if
        // HintSolve finds no move.
        foreach(Block[] column in _board.matrix)
        {
            foreach(Block block in column)
            {
                if(block.type!=0)
                {
                    if(_board.HintSolve().Length==0) IsGameOver();
                    return;
                }
            }
        }
        isLevelClear=true;
        if(isChallengeMode==true)
        {
            GameData.Instance.challengeLevel++;
            ChallengeClear();
            PlayNext();
        }
        else
        {
            LevelClear();
        }
    }

    private void EnableButon()
    {
        SetButtons(true);
    }

    private void DisableButon()
    {
        SetButtons(false);
    }

    /// <summary>
    /// Turns on or off every button of buttons, and challageButtons too in a challenge.
    /// </summary>
    private void SetButtons(bool on)
    {
        // The ButtonManager is looked up on first use and kept for later calls.
        if(_bm==null) _bm=(ButtonManager)FindObjectOfType(typeof(ButtonManager));
        foreach(ButtonManager.buttonType type in buttons)
            _bm.SetButton(type, on);
        if(isChallengeMode)
            foreach(ButtonManager.buttonType type in challageButtons)
                _bm.SetButton(type, on);
    }
}
