/*
 * Serializable record of one mission: its type, goal, hint reward, completion flag and texts.
 */
using UnityEngine;
using System;

[Serializable]
public class Mission {
	public int missionNo;
	public string missionType = "";
	public bool missionComplete = false;
	public int missionGoal = 0;
	public int hintAward = 0;
	public TextInOut missionText;
	public string missionCompleteString = "";
	public string missionString = "";
}
