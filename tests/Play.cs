/*
 * Test helpers that put the game into a known state and play it like a user. Boot clears static
 * game state and loads the first level, and the To helpers chain on Boot with the waits the menu
 * needs before its buttons respond. Taps go through Host at a screen point, found either by
 * projecting a collider through the main camera or from a GUI texture rect. Tests run one at a
 * time because all of this state is static and shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: a fresh world, the example's levels, frames and input.
/// </summary>
static class Play
{
	public static void Boot(string config = null, Action setUp = null)
	{
		// Each static below outlives a test, so every one the game changes has to be reset here. A
		// field left out carries state over from the previous test.
		Host.Reset();
		PlayGamesServer.Reset();
		Appodeal.calls.Clear();
		Analytics.gua.hits.Clear();
		PushNotificationsAndroid.scheduled.Clear();
		foreach (List<string> page in new[] { gameConfigs.MENUfs, gameConfigs.INGAMEfs, gameConfigs.LEVELCOMPLETEfs, gameConfigs.LEVELFAILfs }) page.Clear();
		// Static sets these by reflection because they are not all public.
		Static(typeof(gameConfigs), "firstTimeAdmob", true);
		gameConfigs.ForMobile = true;
		WebViewTest.ismoreGamesShowing = WebViewTest.isBannerShowing = false;
		MironoMultiManager.MyGameState = MironoMultiManager.GameState.SettingUp;
		MironoMultiManager.requiredPlayerstoStart = 4;
		MironoMultiManager.fromInvitation = false;
		MenuPage.isSinglePlayer = true;
		Static(typeof(MenuPage), "showSettings", false);
		Static(typeof(SmoothFollowCs), "firstPoint", 0);
		characterSelectioNEW.charSelected = string.Empty;
		LoopTrackCs.isStart = true;
		Gui_PlayArea.gamePause = false;
		PlyerMStright.boosterEnabled = PlyerMStright.magnetEnabled = false;
		PlyerMStright.countryCODE = string.Empty;
		GPGSMultiplayerEventListener.alreadyCheckingInvitation = false;
		Levels.Register();
		// The override is registered before the first level loads, so the game reads it instead of
		// the bundled file.
		if (config != null) Host.RegisterResource("allcomman", () => new TextAsset { text = config });
		Host.LoadFirstLevel();
		// setUp runs after the first level is loaded but before time is advanced, so it can change
		// that level's components before they fetch anything.
		if (setUp != null) setUp();
		Host.Run(0.1f);
	}

	public static void Static(Type type, string field, object value)
	{
		// GetField returns null for an unknown name, so a mistyped field throws here instead of
		// being skipped.
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	/// <summary>The bundled config with one attribute value replaced.</summary>
	public static string Config(string from, string to)
	{
		// Replace swaps every occurrence. It returns the text unchanged if from is absent, so a
		// stale from string silently gives the plain config.
		return System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "allcomman.xml")).Replace(from, to);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static void TapObject(string name)
	{
		// The collider's bounds centre is projected through Camera.main, so the object needs a
		// collider and a main camera has to exist.
		Vector3 p = Camera.main.WorldToScreenPoint(Find(name).collider.bounds.center);
		Host.Tap(p.x, p.y);
	}

	public static void TapGui(string name)
	{
		Rect r = Find(name).guiTexture.GetScreenRect();
		Host.Tap(r.center.x, r.center.y);
	}

	public static void ToGameMode()
	{
		Boot();
		// Waiting 4.6 seconds lets the play button finish fading in, since earlier taps are
		// ignored.
		Host.Run(4.6f);
		TapGui("playBtn");
		Host.Run(0.1f);
	}

	public static void ToCharacterSelect(string mode)
	{
		ToGameMode();
		TapObject(mode);
		Host.Run(0.1f);
	}

	public static PlyerMStright SingleRun()
	{
		ToCharacterSelect("singlePlayer");
		TapObject("playOrBuy");
		Host.Run(0.1f);
		return PlyerMStright.playerStraight;
	}

	/// <summary>A race with friends against one peer "p1", up to the countdown's end.</summary>
	public static PlyerMStright Race()
	{
		ToCharacterSelect("runWithFriends");
		PlayGamesServer.ConnectRoom();
		PlayGamesServer.PeerJoins("p1", "Bob");
		PlayGamesServer.PeerSays("p1", "oppchar_Player2");
		// The 2.2 second wait lets the race scene spawn both runners. The byte 'Z' from the peer
		// then marks it ready, and 4.5 seconds covers the countdown.
		Host.Run(2.2f);
		PlayGamesServer.PeerSays("p1", new[] { (byte)'Z' });
		Host.Run(4.5f);
		return PlyerMStright.playerStraight;
	}

	/// <summary>
	/// This expects a race with "p1" to be running, and the cast fails if that entry is not an
	/// Opponent.
	/// </summary>
	public static Opponent Peer { get { return (Opponent)MironoMultiManager.mee.allPlayersDict["p1"]; } }

	/// <summary>
	/// Decodes each sent message as UTF-8, in send order.
	/// </summary>
	public static List<string> Sent { get { return GPGMultiplayer.sent.Select(m => Encoding.UTF8.GetString(m)).ToList(); } }

	/// <summary>Puts an object just ahead of the runner, in its lane at its own height, and runs a few frames.</summary>
	public static void Meet(GameObject thing, PlyerMStright runner)
	{
		// Keeps the object's own height and puts it in the runner's lane 3 units ahead, so one
		// short run makes them meet.
		thing.transform.position = new Vector3(runner.myplayer.transform.position.x, thing.transform.position.y, runner.transform.position.z + 3);
		Host.Run(0.1f);
	}

	/// <summary>A loopback HTTP server that answers every request with the body given; returns its address.</summary>
	public static string Serve(string body, int status = 200)
	{
		HttpListener listener = null;
		string prefix = null;
		// Tries ports upward from 18080 until one starts, stepping over listeners still held by
		// earlier tests.
		for (int port = 18080; listener == null; port++)
		{
			try
			{
				prefix = "http://127.0.0.1:" + port + "/";
				listener = new HttpListener();
				listener.Prefixes.Add(prefix);
				listener.Start();
			}
			catch (HttpListenerException) { listener = null; }
		}
		new Thread(() =>
		{
			// Answers four requests and then stops, so a fifth request finds no listener. The
			// thread is a background thread so it does not hold the process open.
			for (int i = 0; i < 4; i++)
			{
				HttpListenerContext c = listener.GetContext();
				byte[] b = Encoding.UTF8.GetBytes(body);
				c.Response.StatusCode = status;
				c.Response.OutputStream.Write(b, 0, b.Length);
				c.Response.Close();
			}
			listener.Stop();
		}) { IsBackground = true }.Start();
		return prefix;
	}
}
