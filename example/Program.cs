// The start: plays Unity's part. It builds the levels, loads level 0 and runs frames, then reads commands from
// standard input until it ends (see README); the game server's part of a race is played by commands too.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// These count the entries of each recorded list that Show has already printed. Show prints
	/// only entries past these counts and then raises them to the current totals, so each screen
	/// lists what happened since the previous one.
	/// </summary>
	static int urls, android, games, rooms, sent, appodeal;

	public static void Main()
	{
		// Levels must be registered before the first level loads, since loading builds objects
		// through the registered methods.
		Levels.Register();
		Host.LoadFirstLevel();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries tolerates repeated spaces. Blank lines and lines starting with #
			// are skipped without being echoed.
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			// Each command is echoed with a "> " prefix so the output can be matched to its input.
			Console.WriteLine("> " + line.Trim());
			switch (w[0])
			{
				// wait runs Host.Run with its number. Most other commands call Host.Frame once, so
				// their effect is processed before the next command.
				case "wait": Host.Run(F(w[1])); break;
				case "tap": Host.Tap(F(w[1]), F(w[2])); break;
				case "swipe": Host.Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
				case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Host.Frame(); break;
				case "tilt": Host.Tilt(F(w[1])); Host.Frame(); break;
				case "screen": Show(); break;
				case "invite": PlayGamesServer.AcceptInvitation(w[1], w[2]); Host.Frame(); break;
				case "connect": PlayGamesServer.ConnectRoom(); Host.Frame(); break;
				case "join": PlayGamesServer.PeerJoins(w[1], w[2]); Host.Frame(); break;
				// The words after the peer id are rejoined with single spaces, so runs of spaces
				// in a message collapse to one.
				case "say": PlayGamesServer.PeerSays(w[1], string.Join(" ", w.Skip(2))); Host.Frame(); break;
				// This sends a single byte: the first character of the word, cast to byte.
				case "byte": PlayGamesServer.PeerSays(w[1], new[] { (byte)w[2][0] }); Host.Frame(); break;
				case "leave": PlayGamesServer.PeerLeaves(w[1]); Host.Frame(); break;
				case "lose": PlayGamesServer.LoseRoom(); Host.Frame(); break;
				case "java": Host.UnitySendMessage(w[1], w[2], string.Join(" ", w.Skip(3))); Host.Frame(); break;
				default: Console.WriteLine("unknown command " + w[0]); break;
			}
		}
	}

	/// <summary>
	/// Parsing with the invariant culture makes "0.5" read the same on any machine locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The loaded level, what is on screen, and what was recorded since the last screen.</summary>
	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel + " " + Application.loadedLevelName);
		Camera cam = Camera.main;
		foreach (GameObject g in Host.Objects)
		{
			GUITexture t = g.GetComponent<GUITexture>();
			if (t && t.enabled) Console.WriteLine("  gui " + g.name + " " + t.GetScreenRect() + " alpha " + t.color.a.ToString("0.##", CultureInfo.InvariantCulture));
			GUIText text = g.GetComponent<GUIText>();
			if (text && text.enabled) Console.WriteLine("  text " + g.name + ": " + text.text);
			TextMesh mesh = g.GetComponent<TextMesh>();
			if (mesh) Console.WriteLine("  text " + g.name + ": " + mesh.text);
			Collider c = g.GetComponent<Collider>();
			if (!c || !c.enabled || !cam) continue;
			Vector3 p = cam.WorldToScreenPoint(c.bounds.center);
			// Only enabled colliders in front of the camera (z above 0) and inside the screen are
			// listed, as rounded screen pixel coordinates.
			if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
				Console.WriteLine("  collider " + g.name + " at " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y));
		}
		// The web view line appears only while the view is visible.
		if (WebViewTest.mee && WebViewTest.mee.webview && WebViewTest.mee.webview.visibility) Console.WriteLine("  webview " + WebViewTest.mee.webview.url);
		foreach (string u in Host.OpenedUrls.Skip(urls)) Console.WriteLine("  opened " + u);
		foreach (string a in Host.AndroidCalls.Skip(android)) Console.WriteLine("  android " + a);
		foreach (string c in PlayGameServices.calls.Skip(games).Concat(GPGMultiplayer.calls.Skip(rooms))) Console.WriteLine("  playgames " + c);
		foreach (byte[] m in GPGMultiplayer.sent.Skip(sent)) Console.WriteLine("  sent " + System.Text.Encoding.UTF8.GetString(m));
		foreach (string c in Appodeal.calls.Skip(appodeal)) Console.WriteLine("  appodeal " + c);
		urls = Host.OpenedUrls.Count; android = Host.AndroidCalls.Count; games = PlayGameServices.calls.Count;
		rooms = GPGMultiplayer.calls.Count; sent = GPGMultiplayer.sent.Count; appodeal = Appodeal.calls.Count;
	}
}
