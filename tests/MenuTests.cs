/*
 * Walks the menu, game-mode and character-select scenes through timed frames and taps. It checks
 * the tweens, when the play button accepts taps, Play Games sign-in before leaderboards, the room
 * set-up each mode starts, and buying a character with coins. The run lengths bracket when a tween
 * or sound starts, so changing a tween's delay means changing these waits.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Menu_TweensInPlaysMusicOpensSettingsAndPlayGoesToGameMode()
	{
		Play.Boot();
		AudioSource music = Play.Find("MenuPage").audio;
		// No music has played at 1.2 seconds but one play has happened by 1.7, so the music starts
		// in between.
		Host.Run(1.2f);
		Assert.Empty(music.played);
		Host.Run(0.5f);
		Assert.Single(music.played);
		Play.TapGui("Settings");
		// Opening settings slides the audio button in to x 0.13, and closing slides it back to
		// -0.2, each within about 1.1 seconds.
		Host.Run(1.1f);
		Assert.Equal(0.13f, Play.Find("audioBtn").transform.position.x, 3);
		Play.TapGui("settingsClose");
		Host.Run(1.1f);
		Assert.Equal(-0.2f, Play.Find("audioBtn").transform.position.x, 3);
		Host.Run(2);
		Assert.Equal(1, Play.Find("playBtn").guiTexture.color.a);
		Play.TapGui("playBtn");
		Host.Frame();
		Assert.Equal("GameMode", Application.loadedLevelName);
	}

	[Fact]
	public void Menu_PlayIsDeadBeforeItsFadeInAndWhileSettingsAreOpen()
	{
		Play.Boot();
		// Right after boot the play button has not faded in, so the tap is ignored. It is also
		// ignored while settings are open.
		Play.TapGui("playBtn");
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
		Host.Run(4.6f);
		Play.TapGui("Settings");
		Play.TapGui("playBtn");
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Menu_LeaderboardAndAchievementsSignInFirst()
	{
		Play.Boot();
		PlayGameServices.signOut();
		Host.Run(4);
		// While signed out, the first tap only authenticates, and the leaderboard opens on the
		// next tap.
		Play.TapGui("Lboard");
		Assert.Equal("authenticate", PlayGameServices.calls[PlayGameServices.calls.Count - 1]);
		Play.TapGui("Lboard");
		Play.TapGui("Achievments");
		Assert.Contains("showLeaderboard " + GSConfig.LB_1, PlayGameServices.calls);
		Assert.Contains("showAchievements", PlayGameServices.calls);
		Play.TapGui("FBShare");
		Assert.Contains(Host.AndroidCalls, c => c.Contains("shareNew(http://games.example/mg/runrun3d/main.png"));
	}

	[Fact]
	public void GameMode_EachModeGoesToCharacterSelect()
	{
		Play.ToCharacterSelect("singlePlayer");
		Assert.Equal("CharacterSelect", Application.loadedLevelName);
		Assert.True(MenuPage.isSinglePlayer);
		Play.ToCharacterSelect("quickRun");
		Assert.Equal("quickrace", MultiSetup.myWorkIs);
		// Quick run asks for a match of 3 players. Racing with friends needs 2 and opens the
		// player picker, and the play button stays hidden behind the joining popup until the room
		// connects.
		Assert.Contains("createQuickMatch 3 3", GPGMultiplayer.calls);
		Play.ToCharacterSelect("runWithFriends");
		Assert.Equal(2, MironoMultiManager.requiredPlayerstoStart);
		Assert.Contains("showPlayerSelector 1 1", GPGMultiplayer.calls);
		Assert.True(PopupManager.mee.joiningRoom.activeSelf);
		Assert.False(characterSelectioNEW.mee.playOrBuy.activeSelf);
	}

	[Fact]
	public void GameMode_RaceWith4OpensTheProfileAndBackGoesToMenuThroughLoading()
	{
		Play.ToGameMode();
		Play.TapObject("runWithFriends4");
		Assert.True(Play.Find("profilePop").activeSelf);
		Play.TapObject("profileClose");
		// Closing the profile removes it, so GameObject.Find no longer returns it.
		Assert.Null(Play.Find("profilePop"));
		Play.TapObject("back");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		// Back goes through the LoadingScene, which moves on to the menu within about 3.1 seconds.
		Host.Run(3.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void GameMode_ButtonsAreDeadUnderTheBlurBoardAndTheMoreGamesView_SignInFirst()
	{
		Play.ToGameMode();
		PopupManager.mee.blurBoard.SetActive(true);
		Play.TapObject("runWithFriends");
		Play.TapObject("back");
		Assert.Equal("GameMode", Application.loadedLevelName);
		PopupManager.mee.blurBoard.SetActive(false);
		gameConfigs.moreGames();
		Play.TapObject("singlePlayer");
		Assert.Equal("GameMode", Application.loadedLevelName);
		WebViewTest.mee.hidWebView();
		PlayGameServices.signOut();
		// While signed out, quick run only signs in and stays on GameMode.
		Play.TapObject("quickRun");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Equal("GameMode", Application.loadedLevelName);
	}

	[Fact]
	public void CharacterSelect_ChoosesBuysWithCoinsAndPlaysTheSingleRun()
	{
		Play.ToCharacterSelect("singlePlayer");
		// Player2 is still locked, so selecting it leaves Player1 as the chosen and loaded
		// character.
		Play.TapObject("Player2");
		Assert.Equal("Player1", characterSelectioNEW.charSelected);
		Assert.Equal("Player1", MironoMultiManager.bikeToLoad);
		// 150 coins is short of the price. With 250 the buy succeeds and leaves 50, so the price
		// is 200. A third tap on the now unlocked character starts the run with Player2.
		PlayerPrefs.SetInt(GameEnums.Coins, 150);
		Play.TapObject("playOrBuy");
		Assert.Equal("false", PlayerPrefs.GetString(GameEnums.Char2Unlocked));
		Assert.Equal("CharacterSelect", Application.loadedLevelName);
		PlayerPrefs.SetInt(GameEnums.Coins, 250);
		Play.TapObject("playOrBuy");
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.Char2Unlocked));
		Assert.Equal(50, PlayerPrefs.GetInt(GameEnums.Coins));
		Assert.Equal("Player2", MironoMultiManager.bikeToLoad);
		Play.TapObject("playOrBuy");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Player2", LoopTrackCs.looptrackCs.ChartoLoad);
	}
}
