using UnityEngine;
using Model;
using Lanroro;

/// <summary>
/// This is a singleton which stores all board info including level info and user record.
/// </summary>
public partial class GameData:Singleton<GameData>
{
    public byte[][][] data;
    public Level[][] levels;
    public string[] packageNames;
	public string[] packageImageNames;
	public bool[] packageDay;
    public int[] unlockStars;
    public PackageInfomation[] packageInfos;

    public int LevelSelection = -1;
    public int challengeLevel;
    public bool ifAskReview;
    public bool[] activedLight = new bool[0];

    // The player's progress, saved under cache0; read in Awake, as the engine refuses the data path earlier.
    private FastSecurityFile<UserData> progress;

    public int selectingPackage
    {
        get { return progress.content.selectingPackage; }
        set { progress.content.selectingPackage = value; }
    }

    public int challengeHighScore
    {
        get { return progress.content.challengeHighScore; }
        set { progress.content.challengeHighScore = value; }
    }

    public int challengeStars
    {
        get { return progress.content.challengeStars; }
        set { progress.content.challengeStars = value; }
    }
	void Awake()
    {
        progress = new FastSecurityFile<UserData>("UserData");
        data=LevelData.data;
        levels=LevelData.levels;
        // -1 means nothing has been chosen; selection falls back to pack 0, level 0.
        if(selectingPackage == -1)selectingPackage = 0;
		if(LevelSelection        == -1)LevelSelection = 0;
        // A stored 0 or a missing key means the review prompt is still due.
        if(PlayerPrefs.GetInt("ifAskReview") == 0) ifAskReview = true;
        else ifAskReview = false;
        if(activedLight.Length == 0) activedLight = new bool[10];
    }

    /// <summary>
    /// Whether the player has opened this level; false for a level outside the packs.
    /// </summary>
    public bool IsUnlocked(int pack, int level)
    {
        if(pack < 0 || pack >= levels.Length || level < 0 || level >= levels[pack].Length) return false;
        return Packages()[pack].levels[level].unlocked;
    }

    /// <summary>
    /// Marks the level opened and saves the progress with it.
    /// </summary>
    public void scoreUpdate(int pack, int level)
    {
        Packages()[pack].levels[level].unlocked = true;
        progress.Save();
    }

    /// <summary>
    /// The progress of each pack. A new player has the first level of every pack open, and all of pack 8,
    /// whose levels the first challenges take in order.
    /// </summary>
    private UserData.Package[] Packages()
    {
        if(progress.content.packages == null)
        {
            progress.content.packages = new UserData.Package[levels.Length];
            for(int pack = 0; pack < levels.Length; pack++)
            {
                progress.content.packages[pack] = new UserData.Package();
                progress.content.packages[pack].unlocked = true;
                progress.content.packages[pack].levels = new UserData.Level[levels[pack].Length];
                for(int level = 0; level < levels[pack].Length; level++)
                {
                    progress.content.packages[pack].levels[level] = new UserData.Level();
                    progress.content.packages[pack].levels[level].unlocked = level == 0 || pack == 8;
                }
            }
        }
        return progress.content.packages;
    }
}
