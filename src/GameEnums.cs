using UnityEngine;

/// <summary>
/// PlayerPrefs key names shared by the menu, the run and the races.
/// </summary>
public class GameEnums
{
	public static string Char2Unlocked = "Char2Unlocked";
	public static string Char3Unlocked = "Char3Unlocked";
	public static string Distance = "Distance";
	public static string Coins = "Coins";
	public static string IsAppStart = "IsAppStart";
	public static string Keys = "Keys";
	public static string MultiWins = "MultiWins";
	public static string MultiLoses = "MultiLoses";
	public static string MultiTotalRuns = "MultiTotalRuns";
}
