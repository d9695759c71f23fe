/*
 * Plays online races against a scripted Play Games room. PlayGamesServer plays the other side by
 * connecting the room, adding peers and delivering their messages, while Play.Sent reads back what
 * the game sent. The messages seen here are oppchar_ names with optional theme and count fields,
 * the byte Z for ready, sync_ positions, flag_ country codes, end_ finish positions and rank_
 * places. Two tests capture console output to count log lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void RoomAndNames_TheCreatorTellsItsCharacterLevelAndCountAndAllNamesStartTheRace()
	{
		Play.ToCharacterSelect("runWithFriends");
		PlayGamesServer.ConnectRoom();
		Assert.True(characterSelectioNEW.mee.playOrBuy.activeSelf);
		Assert.False(PopupManager.mee.joiningRoom.activeSelf);
		string told = Play.Sent.Last();
		// The room creator sends its character, a theme from 1 to 4 and the needed player count 2.
		// The third field is the theme it also keeps locally.
		Assert.Matches("^oppchar_Player1_[1-4]_2$", told);
		Assert.Equal(told.Split('_')[2], MironoMultiManager.currentThemename);
		PlayGamesServer.PeerJoins("p1", "Bob");
		// A peer joining does not make the game resend its name.
		Assert.Equal(told, Play.Sent.Last());
		Host.Frame();
		Assert.Equal("CharacterSelect", Application.loadedLevelName);
		// Once every needed name is in, the syncing popup shows and the next frame loads the Game
		// level. The peer's character is stored under its id.
		PlayGamesServer.PeerSays("p1", "oppchar_Player2");
		Assert.True(PopupManager.mee.synicingplayerPop.activeSelf);
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Player2", MironoMultiManager.mee.allPlayersCharNamesDict["p1"]);
	}

	[Fact]
	public void RoomAndNames_ShortNamesAreSkippedTheCountFieldSetsTheNeedAndQuickRaceIsLevel3()
	{
		Play.ToCharacterSelect("quickRun");
		PlayGamesServer.ConnectRoom();
		// Quick race sends just the name and uses theme 3.
		Assert.Equal("oppchar_Player1", Play.Sent.Last());
		Assert.Equal("3", MironoMultiManager.currentThemename);
		PlayGamesServer.PeerJoins("p1", "Bob");
		PlayGamesServer.PeerJoins("p2", "Cy");
		// The dictionary holds 2 entries after both messages. The later message's fourth field, 3,
		// raises the number of players needed to 3.
		PlayGamesServer.PeerSays("p1", "oppchar_P2");
		PlayGamesServer.PeerSays("p2", "oppchar_Player2");
		Assert.Equal(2, MironoMultiManager.mee.allPlayersCharNamesDict.Count);
		PlayGamesServer.PeerSays("p1", "oppchar_Player3_3_3");
		Assert.Equal(3, MironoMultiManager.requiredPlayerstoStart);
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void RoomAndNames_NamesInBeforeTheConnectStartTheRaceOnce()
	{
		Play.ToCharacterSelect("runWithFriends");
		PlayGamesServer.PeerJoins("p1", "Bob");
		PlayGamesServer.PeerSays("p1", "oppchar_Player2");
		// Console output is captured to check that the all-characters line is logged once, even
		// though the name arrived before the room connected.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		PlayGamesServer.ConnectRoom();
		Console.SetOut(console);
		Assert.Single(log.ToString().Split('\n'), l => l.StartsWith("balatm got all characters"));
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void Invitation_AcceptedFromTheInboxJoinsSendsTheOwnNameAndWaitsForAllNames()
	{
		Play.ToGameMode();
		Play.TapObject("invitations");
		Assert.Contains("showInvitationInbox", GPGMultiplayer.calls);
		// Accepting from the inbox sets fromInvitation and goes to character select without
		// opening a picker or a quick match.
		PlayGamesServer.AcceptInvitation("p1", "Ann");
		Host.Run(0.1f);
		Assert.True(MironoMultiManager.fromInvitation);
		Assert.Equal("CharacterSelect", Application.loadedLevelName);
		Assert.DoesNotContain(GPGMultiplayer.calls, c => c.StartsWith("showPlayerSelector") || c.StartsWith("createQuickMatch"));
		PlayGamesServer.ConnectRoom();
		Assert.False(PopupManager.mee.blurBoard.activeSelf);
		Play.TapObject("playOrBuy");
		// An invited player sends its name only when it taps play, then waits for the host's name.
		// The fields in that name set the theme to 2.
		Assert.Equal("oppchar_Player1", Play.Sent.Last());
		Assert.True(PopupManager.mee.waitingPop.activeSelf);
		PlayGamesServer.PeerSays("p1", "oppchar_Player3_2_2");
		Assert.False(PopupManager.mee.waitingPop.activeSelf);
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("2", MironoMultiManager.currentThemename);
	}

	[Fact]
	public void Start_SpawnsBothRunnersWaitsForAllReadyCountsDownAndReleasesThem()
	{
		Play.ToCharacterSelect("runWithFriends");
		PlayGamesServer.ConnectRoom();
		PlayGamesServer.PeerJoins("p1", "Bob");
		PlayGamesServer.PeerSays("p1", "oppchar_Player2");
		Host.Run(2.2f);
		PlyerMStright runner = PlyerMStright.playerStraight;
		// After 2.2 seconds the runner has sent 'Z' and both runners are held. The race is not
		// ready until the peer's 'Z' arrives.
		Assert.Equal("Z", Play.Sent.Last());
		Assert.True(Play.Peer.mytt);
		Assert.False(MironoMultiManager.mee.gameReady);
		Assert.True(runner.StopRun && Play.Peer.StopRun);
		PlayGamesServer.PeerSays("p1", new[] { (byte)'Z' });
		Assert.True(MironoMultiManager.mee.gameReady);
		// The runners are still held 3 seconds after ready and released by 4.5. Starting counts
		// one multiplayer run and one loss.
		Host.Run(3);
		Assert.True(runner.StopRun);
		Host.Run(1.5f);
		Assert.False(runner.StopRun || Play.Peer.StopRun);
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.MultiTotalRuns));
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.MultiLoses));
	}

	[Fact]
	public void Race_PeersInputMovesItsCopySyncEveryTwoSecondsRespawnIsSentAndFlagsLoad()
	{
		PlyerMStright runner = Play.Race();
		// The peer's byte '1' moves its copy to lane 1.
		PlayGamesServer.PeerSays("p1", new[] { (byte)'1' });
		Assert.Equal(1, Play.Peer.currentIndex);
		// A sync with a trailing lane field moves the copy to z 300 and lane 0. A sync without
		// that field leaves the copy where it is.
		PlayGamesServer.PeerSays("p1", "sync_(20.0, 1.0, 300.0)_0");
		Assert.Equal(300, Play.Peer.transform.position.z);
		Assert.Equal(0, Play.Peer.currentIndex);
		PlayGamesServer.PeerSays("p1", "sync_(20.0, 1.0, 900.0)");
		Assert.Equal(300, Play.Peer.transform.position.z);
		GameObject key = Play.Find("Key");
		// A key placed in the peer's path is not collected for the local player.
		key.transform.position = new Vector3(Play.Peer.myplayer.transform.position.x, key.transform.position.y, 303);
		Host.Run(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.Keys));
		// Within another 2.1 seconds the game has sent its own sync.
		Host.Run(2.1f);
		Assert.Contains(Play.Sent, m => m.StartsWith("sync_"));
		PlayGamesServer.PeerSays("p1", "flag_US");
		Assert.Equal("US", Play.Peer.MyCCode);
		Assert.Equal("US", Play.Peer.myFlag.name);
		int sent = Play.Sent.Count;
		// Hitting an obstacle does not stop the runner. It sends a sync with x 0 and lane 1, and
		// the runner ends up below z 30.
		Play.Meet(Play.Find("obstacle0"), runner);
		Assert.False(runner.StopRun);
		Assert.Contains(Play.Sent.Skip(sent), m => m.StartsWith("sync_(0.0, 1.0, 1") && m.EndsWith("_1"));
		Assert.True(runner.transform.position.z < 30);
	}

	[Fact]
	public void Race_TheRespawnLaneComesFromTheLastStartPointX()
	{
		PlyerMStright runner = Play.Race();
		GameObject obstacle = Play.Find("obstacle0");
		// Pairs of last start-point x and the lane expected after the next respawn: 10 gives 2,
		// -10 gives 0, 5 gives 0, and 0 gives 1.
		float[] xs = { 10, -10, 5, 0 };
		int[] lanes = { 2, 0, 0, 1 };
		for (int i = 0; i < xs.Length; i++)
		{
			GameObject start = new GameObject("startPoint");
			start.tag = "startPoint";
			BoxCollider box = start.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(40, 4, 2);
			start.transform.position = new Vector3(xs[i], 1, runner.transform.position.z + 3);
			Host.Run(0.1f);
			// Each start point is disabled once passed, and the obstacle is moved far behind
			// afterwards, so each round reads only its own start point.
			start.SetActive(false);
			Play.Meet(obstacle, runner);
			obstacle.transform.position = new Vector3(0, 1, -5000);
			Assert.Equal(lanes[i], runner.currentIndex);
		}
	}

	[Fact]
	public void Finish_ScoresExchangedRankedPodiumWinsEndCameraAdsAndRematch()
	{
		PlyerMStright runner = Play.Race();
		// z 8396 is past the finish, so the runner sends end_ with its position and the state
		// becomes Finished.
		runner.transform.position = new Vector3(0, 1, 8396);
		Host.Run(0.1f);
		Assert.StartsWith("end_", Play.Sent.Last());
		Assert.Equal(MironoMultiManager.GameState.Finished, MironoMultiManager.MyGameState);
		// The peer's end at z 8000 is behind ours, so we send rank_1 and take podium spot 0. The
		// run counts as a win, and the loss counted at the start no longer shows.
		PlayGamesServer.PeerSays("p1", "end_(22.0, 1.0, 8000.0)");
		Assert.Equal("rank_1", Play.Sent.Last());
		Assert.Equal(SmoothFollowCs.mee.rankspos[0].position + Vector3.up, runner.transform.position);
		Assert.True(SmoothFollowCs.mee.endParticle.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.MultiWins));
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.MultiLoses));
		// rank_9 is delivered first, and only the later rank_2 is checked, placing the peer on
		// podium spot 1.
		PlayGamesServer.PeerSays("p1", "rank_9");
		PlayGamesServer.PeerSays("p1", "rank_2");
		Assert.Equal(SmoothFollowCs.mee.rankspos[1].position + Vector3.up, Play.Peer.transform.position);
		Vector3 cam = Camera.main.transform.position;
		// Within 2.1 seconds the camera moves toward the end position, an Appodeal ad is shown and
		// the rematch popup opens.
		Host.Run(2.1f);
		Assert.True(Vector3.Distance(Camera.main.transform.position, SmoothFollowCs.mee.EndCamPos.transform.position) < Vector3.Distance(cam, SmoothFollowCs.mee.EndCamPos.transform.position));
		Assert.Contains("show 3", Appodeal.calls);
		Assert.True(Play.Find("rematchPopYes").activeInHierarchy);
		Play.TapGui("rematchPopYes");
		// After yes and 2.5 seconds the race is playing again. A peer end at 9000 is now ahead, so
		// we send rank_2.
		Host.Run(2.5f);
		Assert.Equal(MironoMultiManager.GameState.Playing, MironoMultiManager.MyGameState);
		PlayGamesServer.PeerSays("p1", "end_(22.0, 1.0, 9000.0)");
		Assert.Equal("rank_2", Play.Sent.Last());
	}

	[Fact]
	public void Leaving_WaitingCloseLeavesTheRoomALostRoomFailsToGameModeAPeerLeavingIsLogged()
	{
		Play.ToCharacterSelect("runWithFriends");
		PlayerPrefs.SetString(GameEnums.Char3Unlocked, "true");
		PlayGamesServer.ConnectRoom();
		Play.TapObject("playOrBuy");
		Play.TapGui("waitingPopClose");
		// Closing the waiting popup leaves the room and goes back to GameMode, with Player1 still
		// selected even though Player3 was unlocked.
		Assert.Equal("Player1", characterSelectioNEW.charSelected);
		Assert.Contains("leaveRoom", GPGMultiplayer.calls);
		Assert.Equal("GameMode", Application.loadedLevelName);

		Play.Race();
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		// A peer leaving is only logged. Losing the room shows the failure popup, and the next
		// frame returns to GameMode.
		PlayGamesServer.PeerLeaves("p1");
		Console.SetOut(console);
		Assert.Contains("somebody  left==p1", log.ToString());
		PlayGamesServer.LoseRoom();
		Assert.True(PopupManager.mee.connectionFailPop.activeSelf);
		Host.Frame();
		Assert.Equal("GameMode", Application.loadedLevelName);
	}

	[Fact]
	public void Leaving_RematchNoLeavesTheRoomAndTheWheelTurnsOnlyWhileShown()
	{
		PlyerMStright runner = Play.Race();
		runner.transform.position = new Vector3(0, 1, 8396);
		Host.Run(0.1f);
		PlayGamesServer.PeerSays("p1", "end_(22.0, 1.0, 8000.0)");
		Host.Run(2.1f);
		Play.TapGui("rematchPopNo");
		Assert.Contains("leaveRoom", GPGMultiplayer.calls);
		Assert.Null(Play.Find("rematchBox"));
		// angle is private, so it is read by reflection. It rises by 2 per frame while the loading
		// wheel shows and holds once the wheel ends.
		System.Reflection.FieldInfo angle = typeof(PopupManager).GetField("angle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		PopupManager.mee.showLoadingAnim();
		float before = (float)angle.GetValue(PopupManager.mee);
		Host.Frame();
		Assert.Equal(before + 2, (float)angle.GetValue(PopupManager.mee), 3);
		PopupManager.mee.endLoadingAnim();
		Host.Frame();
		Assert.Equal(before + 2, (float)angle.GetValue(PopupManager.mee), 3);
	}

	[Fact]
	public void Country_TheDetectedCodeIsSentAsAFlagAndEachPlayersFlagIsRead()
	{
		// The locate server answers "IN" followed by a newline, and the stored code is "IN"
		// without it.
		string locate = Play.Serve("IN\n");
		Play.Boot(null, () => Play.Find("CountryDetection").GetComponent<CountryDetection>().locateUrl = locate);
		Assert.Equal("IN", PlyerMStright.countryCODE);
		Host.Run(4.5f);
		Play.TapGui("playBtn");
		Host.Run(0.1f);
		Play.TapObject("runWithFriends");
		Host.Run(0.1f);
		PlayGamesServer.ConnectRoom();
		PlayGamesServer.PeerJoins("p1", "Bob");
		PlayGamesServer.PeerSays("p1", "oppchar_Player2");
		Host.Run(2.2f);
		Assert.Contains("flag_IN", Play.Sent);
		Assert.Equal("IN", PlyerMStright.playerStraight.myFlag.name);
		PlayGamesServer.PeerSays("p1", "flag_GB");
		// once is private. Clearing it lets the next frame read both flags into Country1 and
		// Country2.
		System.Reflection.FieldInfo once = typeof(MironoMultiManager).GetField("once", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		once.SetValue(MironoMultiManager.mee, false);
		Host.Frame();
		Assert.Equal("IN", MironoMultiManager.Country1);
		Assert.Equal("GB", MironoMultiManager.Country2);
	}

	[Fact]
	public void JavaCallback_KeepsTheMailId()
	{
		Play.ToGameMode();
		// UnitySendMessage calls fromJavaCall on the MironoTest1 object, which stores the given
		// mail id as is.
		Host.UnitySendMessage("MironoTest1", "fromJavaCall", "runner@example.com");
		Assert.Equal("runner@example.com", MironoTest1.MyMailID);
	}
}
