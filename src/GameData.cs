using UnityEngine;
using Model;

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
	void Awake()
    {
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
}
