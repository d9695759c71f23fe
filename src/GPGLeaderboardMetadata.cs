/*
 * Plain data holder for one leaderboard's id, title, icon URL and order value.
 */
using UnityEngine;

public class GPGLeaderboardMetadata  {
	
	public string title;
	public double order;
	public string leaderboardId;
	public string iconUrl;
 
}
