/*
 * Plain data holder with public fields for one achievement's id, name, description, icon URLs,
 * step counts, progress, state, type and last-update time.
 */
using UnityEngine;

public class GPGAchievementMetadata  {
	
	public string formattedCompletedSteps;
	public string achievementId;
	public string achievementDescription;
	public int numberOfSteps;
	public int type;
	public double lastUpdatedTimestamp;
	public string formattedNumberOfSteps;
	public int state;
	public double progress;
	public string revealedIconUrl;
	public string unlockedIconUrl;
	public string name;
	public int completedSteps;
}
