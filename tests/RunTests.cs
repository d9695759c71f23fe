/*
 * Drives an endless-runner game through a scripted host by stepping frames, faking swipes and
 * contacts, and checking scene state, saved prefs and recorded platform calls. Each test starts
 * from Play.SingleRun, Play.Race or Play.Boot. Most then clear obstacles with ClearTrack so the
 * runner can move freely, and move it with Teleport or Host.Run before asserting. ActiveTheme
 * checks that exactly one theme is on per track. ToTryAgain seeds coins and best distance, ends
 * the run on the first obstacle, and waits past the delay into the result scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// Switches off every object tagged Obstacle or SlideObstacle, plus any Box005 under the themes
	/// of either track, so teleports and timed runs are not ended by a collision. The loop walks a
	/// ToList snapshot, so deactivating objects does not change the sequence being iterated.
	/// </summary>
	static void ClearTrack()
	{
		foreach (GameObject g in Host.Objects.ToList())
			if (g.tag == "Obstacle" || g.tag == "SlideObstacle") g.SetActive(false);
		// Both tracks are swept because race mode shows track1 and track2 together.
		foreach (GameObject theme in LoopTrackCs.looptrackCs.track1.themes.Concat(LoopTrackCs.looptrackCs.track2.themes))
			if (theme.transform.Find("Box005")) theme.transform.Find("Box005").gameObject.SetActive(false);
	}

	/// <summary>
	/// Only z changes; lane and height are kept. Two frames are stepped so per-frame updates such
	/// as segment recycling, distance and HUD see the new position before the caller asserts.
	/// </summary>
	static void Teleport(PlyerMStright runner, float z)
	{
		Vector3 p = runner.transform.position;
		runner.transform.position = new Vector3(p.x, p.y, z);
		Host.Frame();
		Host.Frame();
	}

	static int ActiveTheme(LoopTrackCs.Tracks track)
	{
		// Assert.Single fails the test if no theme or more than one theme is active, so every
		// lookup is also a check.
		int[] on = Enumerable.Range(0, track.themes.Length).Where(i => track.themes[i].activeSelf).ToArray();
		Assert.Single(on);
		return on[0];
	}

	[Fact]
	public void Run_RunnerSpawnsRunsFasterPerRecycledSegmentSegmentsLeapfrogAndTheHudFollows()
	{
		PlyerMStright runner = Play.SingleRun();
		ClearTrack();
		LoopTrackCs loop = LoopTrackCs.looptrackCs;
		Assert.Equal("Player1", loop.ChartoLoad);
		// Start speed is 71, so one second of running should cover about 71 units, allowing for
		// frame rounding.
		Assert.Equal(71, runner.PlayerVelocity);
		float z = runner.transform.position.z;
		Host.Run(1);
		Assert.InRange(runner.transform.position.z - z, 70, 72);
		// z 870 is just past 2 × 434, the point where a segment is recycled. That bumps the speed
		// by one and moves TrackGroup2 to 868 and 1302, which are 434 apart.
		Teleport(runner, 870);
		Assert.Equal(72, runner.PlayerVelocity);
		Assert.Equal(868, loop.TrackGroup2[0].transform.position.z);
		Assert.Equal(1302, loop.TrackGroup2[1].transform.position.z);
		// An extra frame lets the HUD catch up. The label shows the distance, the minimap marker
		// sits at distance/840 in y, and the first hint is still fully opaque.
		Host.Frame();
		Assert.Equal(SmoothFollowCs.mee.distanceTraveled.ToString(), SmoothFollowCs.mee._distance.text);
		Assert.InRange(Play.Find("miniMapPlayer").transform.position.y - SmoothFollowCs.mee.distanceTraveled / 840f, -0.002f, 0.002f);
		Assert.Equal(1, loop.help1.color.a);
	}

	[Fact]
	public void Run_ThemePickNeverRepeatsInSingleAndExactlyOneThemeIsOnAfterEachRecycleInRaces()
	{
		PlyerMStright runner = Play.SingleRun();
		ClearTrack();
		LoopTrackCs loop = LoopTrackCs.looptrackCs;
		int last = ActiveTheme(loop.track2);
		// Targets 434·2·i + 2 (870, 1738, …) land just past every second boundary, giving twelve
		// recycles. Each newly chosen theme must differ from the one before it.
		for (int i = 1; i <= 12; i++)
		{
			Teleport(runner, 434 * 2 * i + 2);
			int now = ActiveTheme(loop.track2);
			Assert.NotEqual(last, now);
			last = now;
		}
		runner = Play.Race();
		ClearTrack();
		// In a race, steps of 434 cross one boundary at a time, and after each step both tracks
		// must still have exactly one theme on.
		for (int i = 1; i <= 10; i++)
		{
			Teleport(runner, 434 * i + 2);
			ActiveTheme(LoopTrackCs.looptrackCs.track1);
			ActiveTheme(LoopTrackCs.looptrackCs.track2);
		}
	}

	[Fact]
	public void Run_DistanceCountsFromStartPointOnTheFirstLoadAndFromZ400LaterAndTheHintsShowOnlyOnce()
	{
		PlyerMStright runner = Play.SingleRun();
		ClearTrack();
		Teleport(runner, 500);
		// On the first load, distance is z/10 rounded, so z 500 gives 50.
		Assert.Equal(Mathf.RoundToInt(runner.transform.position.z / 10), SmoothFollowCs.mee.distanceTraveled);
		Application.LoadLevel("Game");
		Host.Frame();
		Host.Frame();
		runner = PlyerMStright.playerStraight;
		ClearTrack();
		// After a reload the runner starts between 400 and 405. Distance is then counted from z
		// 400, so z 500 gives 500/10 − 40 = 10.
		Assert.InRange(runner.transform.position.z, 400, 405);
		Teleport(runner, 500);
		Assert.Equal(Mathf.RoundToInt(runner.transform.position.z / 10 - 40), SmoothFollowCs.mee.distanceTraveled);
		// By 1.2 s the hint has been hidden on the second load.
		Host.Run(1.2f);
		Assert.Equal(0, LoopTrackCs.looptrackCs.help1.color.a);
	}

	[Fact]
	public void Swipes_ChangeLaneWithinThreeJumpOnGroundRollAndPushDownInTheAir()
	{
		PlyerMStright runner = Play.SingleRun();
		ClearTrack();
		// A swipe from x 360 to 200 moves the runner left to lane 0 and records "1" as the last
		// sent message.
		Host.Swipe(360, 600, 200, 600);
		Assert.Equal(0, runner.currentIndex);
		Assert.Equal("1", Play.Sent.Last());
		// Three right swipes from lane 0 go 1, 2, 2, so the lane index stops at 2, and after a
		// second the model sits at x 10.
		for (int i = 0; i < 3; i++) Host.Swipe(360, 600, 520, 600);
		Assert.Equal(2, runner.currentIndex);
		Host.Run(1);
		Assert.Equal(10, runner.myplayer.transform.position.x, 0);
		// A swipe toward larger y is a jump: an upward 32000 force and the Jump flag.
		Host.Swipe(360, 600, 360, 800);
		Assert.Equal(new Vector3(0, 32000, 0), runner.rigidbody.forces.Last());
		Assert.True(runner.anim.GetBool("Jump"));
		Host.Swipe(360, 600, 360, 400);
		Assert.True(runner.anim.GetBool("Roll"));
		// Lifting the runner 6 units puts it in the air. The same downward swipe then pushes with
		// −30000 instead of rolling.
		runner.transform.position += new Vector3(0, 6, 0);
		Host.Swipe(360, 600, 360, 400);
		Assert.Equal(new Vector3(0, -30000, 0), runner.rigidbody.forces.Last());
	}

	[Fact]
	public void Pickups_CoinsDoublerMagnetKeyShieldAndAPowerUpPlacedAhead()
	{
		PlyerMStright runner = Play.SingleRun();
		ClearTrack();
		Teleport(runner, 440);
		// Exactly one power-up lies ahead of z 440.
		Assert.Single(LoopTrackCs.looptrackCs.powerUps, p => p.transform.position.z > 440);
		List<GameObject> coins = Host.Objects.Where(g => g.tag == "Coin").ToList();
		Play.Meet(coins[0], runner);
		Assert.Equal("1", Gui_PlayArea.gui.coinsText.text);
		Assert.False(coins[0].activeSelf);
		Play.Meet(Play.Find("CoinDoubler"), runner);
		Assert.True(Gui_PlayArea.gui.doublerTimeText.gameObject.activeSelf);
		// With the doubler active a coin adds 2, so the count goes from 1 to 3.
		Play.Meet(coins[1], runner);
		Assert.Equal("3", Gui_PlayArea.gui.coinsText.text);
		Assert.True(Gui_PlayArea.gui.doublerEffect.activeSelf);
		Play.Meet(Play.Find("Magnet"), runner);
		Assert.True(PlyerMStright.magnetEnabled);
		Play.Meet(Play.Find("Key"), runner);
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.Keys));
		Play.Meet(Play.Find("Shield"), runner);
		Assert.True(runner.shieldOn && Gui_PlayArea.gui.shieldEffect.activeSelf);
		// The shield disables the model's collider. After 10 s the shield, the collider state and
		// the doubler timer are all back to normal.
		Assert.False(runner.myplayer.collider.enabled);
		Host.Run(10);
		Assert.False(runner.shieldOn);
		Assert.True(runner.myplayer.collider.enabled);
		Assert.False(Gui_PlayArea.gui.doublerTimeText.gameObject.activeSelf);
	}

	[Fact]
	public void Fall_OnAnObstacleKeepsTheBestDistanceAndGoesToTryAgain_AReplayStartsAfresh()
	{
		PlyerMStright runner = Play.SingleRun();
		// No ClearTrack here, because obstacle0 must stay on the track.
		Host.Run(1);
		Play.Meet(Play.Find("obstacle0"), runner);
		Assert.True(runner.StopRun);
		Assert.True(runner.anim.GetBool("Dead"));
		// The distance run so far is saved as the best distance and must be positive.
		Assert.Equal(SmoothFollowCs.mee.distanceTraveled, PlayerPrefs.GetInt(GameEnums.Distance));
		Assert.True(SmoothFollowCs.mee.distanceTraveled > 0);
		// Two seconds after the fall the result scene is loaded.
		Host.Run(2);
		Assert.Equal("TryAgain", Application.loadedLevelName);
		// Taps replay, then singlePlayer, then playOrBuy; this order leads into a new run with a
		// new runner that is not dead and has no forces yet.
		Play.TapObject("replay");
		Play.TapObject("singlePlayer");
		Play.TapObject("playOrBuy");
		Host.Run(0.1f);
		Assert.NotSame(runner, PlyerMStright.playerStraight);
		Assert.False(PlyerMStright.playerStraight.anim.GetBool("Dead"));
		Assert.Empty(PlyerMStright.playerStraight.rigidbody.forces);
		// Runs until z reaches 575, capped at 250 frames so the test cannot hang. It then rolls
		// and expects the fresh run to end in the result scene again.
		for (int i = 0; i < 250 && PlyerMStright.playerStraight.transform.position.z < 575; i++) Host.Frame();
		Host.Swipe(360, 600, 360, 400);
		Host.Run(6);
		Assert.Equal("TryAgain", Application.loadedLevelName);
	}

	[Fact]
	public void Fall_NotWhileBoostedNorOnASlideObstacleWhileRolling_ButOnBox005AndBelowTheGround()
	{
		PlyerMStright runner = Play.SingleRun();
		// A best distance of 5000 is far beyond this short run, so it must survive the fall
		// unchanged.
		PlayerPrefs.SetInt(GameEnums.Distance, 5000);
		PlyerMStright.boosterEnabled = true;
		// While the booster is on, hitting an obstacle does not stop the run.
		Play.Meet(Play.Find("obstacle0"), runner);
		Assert.False(runner.StopRun);
		PlyerMStright.boosterEnabled = false;
		Host.Swipe(360, 600, 360, 400);
		// Rolling carries the runner under a slide obstacle; one second later the roll is over and
		// the same contact stops the run.
		Play.Meet(Play.Find("slideObstacle"), runner);
		Assert.False(runner.StopRun);
		Host.Run(1);
		Play.Meet(Play.Find("slideObstacle"), runner);
		Assert.True(runner.StopRun);
		Assert.Equal(5000, PlayerPrefs.GetInt(GameEnums.Distance));

		runner = Play.SingleRun();
		ClearTrack();
		GameObject box = new GameObject("Box005");
		// A bare Box005 with a 4×3×2 box collider is enough to stop a run.
		box.AddComponent<BoxCollider>().size = new Vector3(4, 3, 2);
		Play.Meet(box, runner);
		Assert.True(runner.StopRun);

		runner = Play.SingleRun();
		ClearTrack();
		// Dropping the runner 5.5 units and running 0.2 s counts as falling below the ground.
		runner.transform.position += new Vector3(0, -5.5f, 0);
		Host.Run(0.2f);
		Assert.True(runner.StopRun);
	}

	[Fact]
	public void TrackPieces_ObstaclesRecycleAndPartBoostersAndCoinsMoveClearMoversFollowWaypointsBoxesBob()
	{
		PlyerMStright runner = Play.SingleRun();
		GameObject first = Play.Find("obstacle0"), second = Play.Find("obstacle1");
		Assert.Equal(new Vector3(0, 0, 510), Play.Find("coinGroup").transform.position);
		Host.Run(1);
		// StopRun keeps the runner from moving while it is placed at z 600, past the first
		// obstacles.
		runner.StopRun = true;
		runner.transform.position = new Vector3(0, 1, 600);
		Host.Frame();
		// A passed obstacle is moved ahead into one of the lanes −10, 0 or 10, at z 1000 to 1500.
		Assert.Contains(first.transform.position.x, new float[] { -10, 0, 10 });
		Assert.InRange(first.transform.position.z, 1000, 1500);
		float z = first.transform.position.z;
		// Stacking a second obstacle on the first pushes the first one 30 further ahead.
		second.transform.position = first.transform.position;
		Host.Frame();
		Assert.Equal(z + 30, first.transform.position.z);
		GameObject booster = Play.Find("booster");
		Vector3 at = booster.transform.position;
		// An obstacle on the booster moves the booster at least 40 ahead.
		second.transform.position = at;
		Host.Frame();
		Assert.True(booster.transform.position.z >= at.z + 40);
		Assert.True(Play.Find("movingObstacle").transform.position.x > -10);
		float y = Play.Find("smashBox").transform.position.y;
		Host.Run(0.5f);
		// The smash box moves within y 3 to 13.
		Assert.InRange(Play.Find("smashBox").transform.position.y, 3, 13);
		Assert.NotEqual(y, Play.Find("smashBox").transform.position.y);
	}

	[Fact]
	public void Pause_StopsTimeCloseResumesMoreGamesShowsHomeGoesToMenu()
	{
		PlyerMStright runner = Play.SingleRun();
		ClearTrack();
		Play.TapGui("pauseBtn");
		Assert.True(Play.Find("pauseScreen").activeSelf);
		Assert.True(Gui_PlayArea.gamePause);
		float z = runner.transform.position.z;
		// While paused, a full second of frames leaves z unchanged.
		Host.Run(1);
		Assert.Equal(z, runner.transform.position.z);
		Play.TapGui("closebutton");
		// Closing removes the pause screen outright and restores a time scale of 1.
		Assert.Null(Play.Find("pauseScreen"));
		Assert.Equal(1, Time.timeScale);
		Play.TapGui("pauseBtn");
		Play.TapGui("Tgame");
		Assert.True(WebViewTest.ismoreGamesShowing);
		Play.TapGui("home");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(Gui_PlayArea.gamePause);
	}

	/// <summary>
	/// Waits 2.1 s, just past the 2 s delay seen before the result scene loads.
	/// </summary>
	static void ToTryAgain(int coinsBefore, int runCoins, int bestBefore)
	{
		PlyerMStright runner = Play.SingleRun();
		PlayerPrefs.SetInt(GameEnums.Coins, coinsBefore);
		PlayerPrefs.SetInt(GameEnums.Distance, bestBefore);
		Gui_PlayArea.gui.Coins = runCoins;
		Play.Meet(Play.Find("obstacle0"), runner);
		Host.Run(2.1f);
	}

	[Fact]
	public void TryAgain_AddsCoinsSubmitsTheBestRunsItsAdsAndItsButtonsWork()
	{
		ToTryAgain(900, 150, 0);
		// 900 saved coins plus 150 from the run gives 1050, both saved and shown.
		Assert.Equal(1050, PlayerPrefs.GetInt(GameEnums.Coins));
		Assert.Equal("1050", Play.Find("Coins").GetComponent<TextMesh>().text);
		Assert.Contains("submitScore " + GSConfig.LB_1 + " " + Play.Find("highTxt").GetComponent<TextMesh>().text, PlayGameServices.calls);
		Assert.Contains("unlockAchievement " + GSConfig.ACH_7, PlayGameServices.calls);
		int shown = Appodeal.calls.Count;
		// Another 3.4 s brings exactly one more ad call.
		Host.Run(3.4f);
		Assert.Equal(shown + 1, Appodeal.calls.Count);
		Play.TapObject("mg");
		Assert.True(WebViewTest.ismoreGamesShowing);
		WebViewTest.mee.hidWebView();
		Play.TapObject("LB");
		Play.TapObject("achievs");
		Play.TapObject("linktoRunrun2");
		Assert.Contains("showLeaderboard " + GSConfig.LB_1, PlayGameServices.calls);
		Assert.Contains("showAchievements", PlayGameServices.calls);
		Assert.Contains("market://details?id=com.calvivia.runrun3d2", Host.OpenedUrls);
		Play.TapObject("replay");
		Assert.Equal("GameMode", Application.loadedLevelName);
	}

	[Fact]
	public void TryAgain_ThresholdsAreStrictlyGreater()
	{
		// Coins of exactly 1000 and a best of exactly 2000 unlock ACH_1 but not ACH_2 or ACH_7.
		// Raising them to 1001 and 2001 and reloading unlocks both, so these thresholds need
		// strictly greater values.
		ToTryAgain(1000, 0, 2000);
		Assert.Contains("unlockAchievement " + GSConfig.ACH_1, PlayGameServices.calls);
		Assert.DoesNotContain("unlockAchievement " + GSConfig.ACH_2, PlayGameServices.calls);
		Assert.DoesNotContain("unlockAchievement " + GSConfig.ACH_7, PlayGameServices.calls);
		PlayerPrefs.SetInt(GameEnums.Coins, 1001);
		PlayerPrefs.SetInt(GameEnums.Distance, 2001);
		Application.LoadLevel("TryAgain");
		Host.Run(0.1f);
		Assert.Contains("unlockAchievement " + GSConfig.ACH_2, PlayGameServices.calls);
		Assert.Contains("unlockAchievement " + GSConfig.ACH_7, PlayGameServices.calls);
		Host.Run(3.4f);
		Play.TapObject("home");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
	}

	[Fact]
	public void Shares_EachButtonSharesAndIsDimmedForTwoSeconds()
	{
		ToTryAgain(0, 0, 0);
		// Waits 3.4 s before tapping so the share buttons can be used.
		Host.Run(3.4f);
		foreach (string button in new[] { "Whatsapp", "TWi", "Mess", "FbShare" }) Play.TapObject(button);
		Assert.Equal(new[] { "shareWhatsapp", "shareTwitter", "shareFBMessenger", "shareNew" },
			Host.AndroidCalls.Where(c => c.Contains(".share")).Select(c => c.Split('.')[4].Split('(')[0]));
		// A second tap right away adds no call and leaves the button dimmed to alpha 0.4. After 2
		// s a tap shares again.
		Play.TapObject("Whatsapp");
		Assert.Single(Host.AndroidCalls, c => c.Contains("shareWhatsapp"));
		Assert.Equal(0.4f, Play.Find("Whatsapp").renderer.material.color.a);
		Host.Run(2);
		Play.TapObject("Whatsapp");
		Assert.Equal(2, Host.AndroidCalls.Count(c => c.Contains("shareWhatsapp")));
	}

	[Fact]
	public void Loading_LoadsTheLevelOnceStreamedAndAfter150Frames()
	{
		Play.Boot();
		// A level name that cannot load keeps the loading scene in place even after 200 frames.
		Loading.levelName = "Nowhere";
		Application.LoadLevel("LoadingScene");
		for (int i = 0; i < 200; i++) Host.Frame();
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Application.LoadLevel("LoadingScene");
		// The name is set after the LoadLevel call but before any frame is stepped. The scene is
		// still there after 151 frames and switches on the 152nd.
		Loading.levelName = "GameMode";
		for (int i = 0; i < 151; i++) Host.Frame();
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Host.Frame();
		Assert.Equal("GameMode", Application.loadedLevelName);
	}
}
