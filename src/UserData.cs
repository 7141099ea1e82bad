/*
 * Serializable save record of the player's progress: the challenge high score and stars, the
 * selected pack, and per pack and level the unlock state, which GameData fills in on first use.
 * The hintNum setter only logs the value and stores nothing.
 */
using UnityEngine;


/// <summary>
/// Define and access to the UserData
/// </summary>
[System.Serializable]
public class UserData
{
	public int challengeHighScore=0;
	public int challengeStars=0;
	public int review = 0;
	public int share = 0;

	[System.Serializable]
	public class Package
	{
		public bool unlocked;
		public int collectedStars;
		public int selectingPage=0;
		public Level[] levels;
	}
    [System.Serializable]
    public class Level
    {
        public bool unlocked;
        public int record;
        
    }
    public int hintNum
    {
        set
        {
            Debug.Log("Save: " + value);
        }
    }
	public int stars;
	public int selectingPackage=0;
	public double timeZone=0;
    public int dailyAward = -1;
    public int dailyCompleteNum = 0;
    public int starMissionGoal = 0;
    public int versionID = 5;
	public Package[] packages;
}
