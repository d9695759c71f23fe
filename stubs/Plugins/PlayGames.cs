// Stand-in for the Play Games plugin and its service: sign-in of a local player, leaderboards and achievements
// (recorded, readable), and real-time rooms. The game server can't be had here: PlayGamesServer plays its part
// for the example and the tests (an invitation, the room, peers joining, talking and leaving, the room lost).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope { Today, ThisWeek, AllTime }

public class GPGPlayerInfo
{
	public string playerId;
	public string name;
	public string avatarUrl;
}

public class GPGMultiplayerParticipant
{
	public string participantId;
	public string displayName;
	public string iconImageUrl;
	public bool isConnectedToRoom;
}

public class GPGRoom
{
	public string creatorId;
	public string statusString;
}

public static class PlayGameServices
{
	static bool signedIn;
	public static string localPlayerName = "You";
	/// <summary>What the game asked of the service, in order.</summary>
	public static List<string> calls = new List<string>();

	public static void authenticate() { signedIn = true; calls.Add("authenticate"); }
	public static bool isSignedIn() { return signedIn; }
	public static void enableDebugLog(bool shouldEnable) { }
	public static GPGPlayerInfo getLocalPlayerInfo() { return new GPGPlayerInfo { playerId = GPGMultiplayer.ownId, name = localPlayerName, avatarUrl = "" }; }
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope) { calls.Add("showLeaderboard " + leaderboardId); }
	public static void showAchievements() { calls.Add("showAchievements"); }
	public static void submitScore(string leaderboardId, long score) { calls.Add("submitScore " + leaderboardId + " " + score); }
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { calls.Add("unlockAchievement " + achievementId); }
	public static void signOut() { signedIn = false; }
}

public static class GPGMultiplayer
{
	public const string ownId = "p_0";
	internal static GPGRoom room;
	internal static List<GPGMultiplayerParticipant> others = new List<GPGMultiplayerParticipant>();
	/// <summary>Every reliable message sent to the room, and the room-making and inbox calls, in order.</summary>
	public static List<byte[]> sent = new List<byte[]>();
	public static List<string> calls = new List<string>();

	public static string getCurrentPlayerParticipantId() { return room != null ? ownId : null; }
	/// <summary>The others in the room, not the own player.</summary>
	public static List<GPGMultiplayerParticipant> getParticipants() { return new List<GPGMultiplayerParticipant>(others); }
	public static GPGRoom getRoom() { return room; }
	public static void leaveRoom() { room = null; others.Clear(); calls.Add("leaveRoom"); }
	public static void sendReliableRealtimeMessageToAll(byte[] message) { sent.Add((byte[])message.Clone()); }
	public static void showInvitationInbox() { calls.Add("showInvitationInbox"); }
	public static void createQuickMatch(int minAutoMatchPlayers, int maxAutoMatchPlayers) { calls.Add("createQuickMatch " + minAutoMatchPlayers + " " + maxAutoMatchPlayers); }
	public static void showPlayerSelector(int minPlayers, int maxPlayers) { calls.Add("showPlayerSelector " + minPlayers + " " + maxPlayers); }
}

public static class GPGMultiplayerManager
{
	public static event Action onConnectedToRoomEvent;
	public static event Action<string> onPeerConnectedEvent;
	public static event Action<string, byte[]> onRealTimeMessageReceivedEvent;
	public static event Action onInvitationAcceptedEvent;
	public static event Action<string> onPeerLeftEvent;
	/// <summary>The room was lost; leaveRoom does not fire it.</summary>
	public static event Action onDisconnectedFromRoomEvent;

	// As the plugin's messages arrive on Unity's main thread, a handler's exception is logged and the rest run.
	static void Raise(Delegate d, params object[] args)
	{
		if (d == null) return;
		foreach (Delegate h in d.GetInvocationList())
		{
			try { h.DynamicInvoke(args); }
			catch (System.Reflection.TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}
	}
	internal static void Connected() { Raise(onConnectedToRoomEvent); }
	internal static void PeerConnected(string id) { Raise(onPeerConnectedEvent, id); }
	internal static void Message(string id, byte[] message) { Raise(onRealTimeMessageReceivedEvent, id, message); }
	internal static void InvitationAccepted() { Raise(onInvitationAcceptedEvent); }
	internal static void PeerLeft(string id) { Raise(onPeerLeftEvent, id); }
	internal static void Disconnected() { Raise(onDisconnectedFromRoomEvent); }
	internal static void Clear()
	{
		onConnectedToRoomEvent = null; onPeerConnectedEvent = null; onRealTimeMessageReceivedEvent = null;
		onInvitationAcceptedEvent = null; onPeerLeftEvent = null; onDisconnectedFromRoomEvent = null;
	}
}

/// <summary>The game server's part, called by the example and the tests only.</summary>
public static class PlayGamesServer
{
	static string creator;

	public static void AcceptInvitation(string inviterId, string inviterName)
	{
		creator = inviterId;
		GPGMultiplayer.others.Clear();
		GPGMultiplayer.others.Add(new GPGMultiplayerParticipant { participantId = inviterId, displayName = inviterName, isConnectedToRoom = true });
		GPGMultiplayerManager.InvitationAccepted();
	}
	public static void ConnectRoom()
	{
		GPGMultiplayer.room = new GPGRoom { creatorId = creator ?? GPGMultiplayer.ownId, statusString = "ACTIVE" };
		creator = null;
		GPGMultiplayerManager.Connected();
	}
	public static void PeerJoins(string id, string name)
	{
		GPGMultiplayer.others.Add(new GPGMultiplayerParticipant { participantId = id, displayName = name, isConnectedToRoom = true });
		GPGMultiplayerManager.PeerConnected(id);
	}
	public static void PeerSays(string id, byte[] message) { GPGMultiplayerManager.Message(id, message); }
	public static void PeerSays(string id, string text) { PeerSays(id, System.Text.Encoding.UTF8.GetBytes(text)); }
	public static void PeerLeaves(string id)
	{
		foreach (GPGMultiplayerParticipant p in GPGMultiplayer.others) if (p.participantId == id) p.isConnectedToRoom = false;
		GPGMultiplayerManager.PeerLeft(id);
	}
	public static void LoseRoom()
	{
		GPGMultiplayer.room = null;
		GPGMultiplayer.others.Clear();
		GPGMultiplayerManager.Disconnected();
	}
	public static void Reset()
	{
		PlayGameServices.signOut();
		PlayGameServices.calls.Clear();
		GPGMultiplayer.room = null; creator = null;
		GPGMultiplayer.others.Clear(); GPGMultiplayer.sent.Clear(); GPGMultiplayer.calls.Clear();
		GPGMultiplayerManager.Clear();
	}
}
