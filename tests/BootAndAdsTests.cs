/*
 * Drives the game through Play.Boot and the Host fakes to check start-up and ad wiring: config
 * fallback, the action chosen for each page, the menu ad image, the more-games and banner web
 * view, the promo popup and the store link. Each test boots a fresh world first, because the page
 * lists, flags and recorded calls are static and would otherwise carry over. Assertions read what
 * the fakes record, such as Host.AndroidCalls, Host.OpenedUrls, Analytics.gua.hits and
 * Appodeal.calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootAndAdsTests
{
	[Fact]
	public void Boot_SetsDefaultsReadsTheBundledConfigWhenBothServersFailAndLoadsTheMenu()
	{
		// With no config override both remote fetches fail, as the two error hits below record, so
		// the values asserted afterwards come from the bundled allcomman config.
		Play.Boot();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("false", PlayerPrefs.GetString(GameEnums.Char2Unlocked));
		Assert.Equal("true", PlayerPrefs.GetString("firsttimeinstall"));
		Assert.Contains("gamexml/s3error/", Analytics.gua.hits);
		Assert.Contains("gamexml/timuzerror/", Analytics.gua.hits);
		Assert.Equal("http://moregames.example/mg/portrait.html", gameConfigs.moregameLinkNormal);
		Assert.False(WebViewTest.mee.webview.visibility);
		Assert.Equal(new[] { "86400 Tap to run now.." }, PushNotificationsAndroid.scheduled);
	}

	[Fact]
	public void CheckPages_MapsEachDigitToItsPageAndIgnoresOthers()
	{
		// Play.Config swaps one attribute value in the bundled config. The replacement mixes
		// digits with a non-digit character, and the asserts check that each of the four pages
		// ends up with exactly one action.
		Play.Boot(Play.Config("menuad1_34_134_0", "m_2x4_13"));
		Assert.Equal(new[] { gameConfigs.ACTION_Chart }, gameConfigs.INGAMEfs);
		Assert.Equal(new[] { gameConfigs.ACTION_Chart }, gameConfigs.LEVELFAILfs);
		Assert.Equal(new[] { gameConfigs.ACTION_Admob }, gameConfigs.MENUfs);
		Assert.Equal(new[] { gameConfigs.ACTION_Admob }, gameConfigs.LEVELCOMPLETEfs);
	}

	[Fact]
	public void MenuAd_ShowsTheImageAndATapOpensItsLinkThenTheMenu()
	{
		string image = Play.Serve("png");
		Play.Boot(Play.Config("need=\"false\" img1=\"http://ads.example/mg/menuad_portrait.png\"", "need=\"true\" img1=\"" + image + "\""));
		// While a loaded menu ad is on screen the Boot level stays loaded, and only the tap moves
		// on to the menu.
		Assert.Equal("Boot", Application.loadedLevelName);
		Play.TapGui("menuAd");
		Assert.Contains("market://details?id=com.example.menuad", Host.OpenedUrls);
		Assert.Contains("menuad/click/menuad1", Analytics.gua.hits);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuAd_NotLoaded_GoesToTheMenuAtOnce()
	{
		// The served 404 makes the image load fail, so the menu ad is skipped instead of being
		// waited on.
		string image = Play.Serve("gone", 404);
		Play.Boot(Play.Config("need=\"false\" img1=\"http://ads.example/mg/menuad_portrait.png\"", "need=\"true\" img1=\"" + image + "\""));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PageAds_FirstMenuSignsInAndPreloadsAndAppodealRunsOnItsPages()
	{
		Play.Boot();
		Assert.Contains("authenticate", PlayGameServices.calls);
		// The first menu visit shows AdMob exactly once and asks the Android side to preload the
		// next ad.
		Assert.Single(Host.AndroidCalls, c => c.EndsWith("SHOWADMOB()"));
		Assert.Contains("com.example.passmsg.MainActivity.LOADADMOB()", Host.AndroidCalls);
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);
		// The first use of a page that carries Appodeal initialises it and then shows it.
		Assert.Equal(new[] { "initialize 3", "show 3" }, Appodeal.calls);
	}

	[Fact]
	public void PageAds_AdMobWaitsForItsTimerAndNoAdsElseTheRatingPromptAfterItsTime()
	{
		Play.Boot();
		gameConfigs.mee.runActions(gameConfigs.MENU_page);
		// Right after boot the AdMob timer has not run out, so a second menu visit adds no call.
		// By 95 seconds it has, and a second show follows.
		Assert.Single(Host.AndroidCalls, c => c.EndsWith("SHOWADMOB()"));
		Time.time = 95;
		gameConfigs.mee.runActions(gameConfigs.MENU_page);
		Assert.Equal(2, Host.AndroidCalls.Count(c => c.EndsWith("SHOWADMOB()")));
		// Once no-ads is marked done, no more AdMob shows happen. The rating prompt appears only
		// after enough time has passed, here somewhere between 179 and 200 seconds.
		PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
		Time.time = 179;
		gameConfigs.mee.runActions(gameConfigs.MENU_page);
		Assert.DoesNotContain(Host.AndroidCalls, c => c.EndsWith("SHOWRATING()"));
		Time.time = 200;
		gameConfigs.mee.runActions(gameConfigs.MENU_page);
		Assert.Equal(2, Host.AndroidCalls.Count(c => c.EndsWith("SHOWADMOB()")));
		Assert.Single(Host.AndroidCalls, c => c.EndsWith("SHOWRATING()"));
	}

	[Fact]
	public void PageAds_PageChangeHidesTheBannerButLevelFailKeepsIt_AndNothingRunsOffMobile()
	{
		Play.Boot();
		gameConfigs.showBanner();
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);
		Assert.True(WebViewTest.isBannerShowing);
		// Leaving for LEVELCOMPLETE hides the banner and the web view, while LEVELFAIL left them
		// up.
		gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page);
		Assert.False(WebViewTest.isBannerShowing);
		Assert.False(WebViewTest.mee.webview.visibility);
		int calls = Host.AndroidCalls.Count;
		// With ForMobile off, running page actions makes no native calls at all.
		gameConfigs.ForMobile = false;
		gameConfigs.mee.runActions(gameConfigs.MENU_page);
		Assert.Equal(calls, Host.AndroidCalls.Count);
	}

	[Fact]
	public void MoreGamesAndBanner_TheWebViewLoadsTheLinkWithItsMarginsAndShows()
	{
		Play.Boot();
		Play.TapObject("moreGames");
		WebViewObject view = WebViewTest.mee.webview;
		Assert.True(WebViewTest.ismoreGamesShowing && view.visibility);
		Assert.Equal(gameConfigs.moregameLinkNormal, view.url);
		gameConfigs.showBanner();
		// The banner fills the bottom strip of the screen. With integer division, 1280 / 100 * 18
		// is 12 * 18 = 216, so the top margin is 1280 - 216 = 1064.
		Assert.Equal(new[] { 0, 1280 - 1280 / 100 * 18, 0, 0 }, view.margins);
		Assert.Equal(gameConfigs.bannerHtmlLink, view.url);
		Assert.True(WebViewTest.isBannerShowing);
	}

	[Fact]
	public void BackKey_ClosesMoreGamesAndBringsTheBannerBack_ElseShowsTheExitPage()
	{
		Play.Boot();
		WebViewObject view = WebViewTest.mee.webview;
		gameConfigs.showBanner();
		Play.TapObject("moreGames");
		// The first back press closes more-games, and the banner returns with its margins. The
		// second press, with nothing open, shows the exit page full screen with zero margins.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.False(WebViewTest.ismoreGamesShowing);
		Assert.True(view.visibility);
		Assert.Equal(gameConfigs.bannerHtmlLink, view.url);
		Assert.Equal(new[] { 0, 1280 - 1280 / 100 * 18, 0, 0 }, view.margins);
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.True(WebViewTest.ismoreGamesShowing);
		Assert.Equal("http://moregames.example/mg/exit_portrait.html", view.url);
		Assert.Equal(new[] { 0, 0, 0, 0 }, view.margins);
	}

	[Fact]
	public void PromoPopup_ShownOnLevelPagesATapInsideOpensItsLink_HiddenOnTheLoadingScene()
	{
		string image = Play.Serve("png");
		Play.Boot(Play.Config("need=\"false\" popupimg=\"http://ads.example/mg/promo.png\"", "need=\"true\" popupimg=\"" + image + "\""));
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);
		GameObject popup = Host.Objects.Single(g => g.guiTexture && g.guiTexture.texture && g.guiTexture.texture.name == image);
		gameConfigs.mee.setPoupSize(0.5f);
		gameConfigs.mee.setPoupPos(0.1f, 0.1f, 5);
		Rect r = popup.guiTexture.GetScreenRect();
		// The rect matches size 0.5 and position 0.1 on a 720 by 1280 screen: 0.1 * 720 = 72, 0.1
		// * 1280 = 128 and 0.5 * 720 = 360.
		Assert.Equal(new Rect(72, 128, 360, 360), r);
		// A tap 10 pixels inside the popup's corner counts as a tap on the popup and opens its
		// link.
		Host.Tap(r.x + 10, r.y + 10);
		Assert.Contains("market://details?id=com.example.promo", Host.OpenedUrls);
		// Loading the LoadingScene hides the popup on the next frame, and hidePoup hides it on a
		// level page too.
		Application.LoadLevel("LoadingScene");
		Host.Frame();
		Assert.False(popup.activeSelf);
		gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page);
		gameConfigs.mee.hidePoup();
		Assert.False(popup.activeSelf);
	}

	[Fact]
	public void BuyPro_OpensTheStorePage()
	{
		Play.Boot();
		gameConfigs.buyPro();
		Assert.Contains("market://details?id=com.timuzsolutions.transporter3d", Host.OpenedUrls);
	}
}
