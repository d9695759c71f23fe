using UnityEngine;

/// <summary>
/// Play Games ids of the leaderboard and the achievements; placeholders until the game's own ids are set.
/// </summary>
public class GSConfig
{
	public static string LB_1 = "leaderboard_distance";
	public static string ACH_1 = "achievement_1";
	public static string ACH_2 = "achievement_2";
	public static string ACH_3 = "achievement_3";
	public static string ACH_4 = "achievement_4";
	public static string ACH_5 = "achievement_5";
	public static string ACH_6 = "achievement_6";
	public static string ACH_7 = "achievement_7";
	public static string ACH_8 = "achievement_8";
	public static string ACH_9 = "achievement_9";
	public static string ACH_10 = "achievement_10";
}
