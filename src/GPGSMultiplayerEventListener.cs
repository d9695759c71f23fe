using UnityEngine;

/// <summary>
/// On the boot's persistent object: turns the Play Games room events that the multiplayer manager does not take
/// into the game's flow.
/// </summary>
public class GPGSMultiplayerEventListener : MonoBehaviour
{
	/// <summary>
	/// Set while the invitation inbox is open; only then does an accepted invitation start a race.
	/// </summary>
	public static bool alreadyCheckingInvitation = false;

	void Start()
	{
		GPGMultiplayerManager.onInvitationAcceptedEvent += onInvitationAcceptedEvent;
		GPGMultiplayerManager.onPeerLeftEvent += onPeerLeftEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent += onDisconnectedFromRoomEvent;
	}

	void onInvitationAcceptedEvent()
	{
		print("balatm invitation accepted");
		if (alreadyCheckingInvitation)
		{
			MironoMultiManager.fromInvitation = true;
			MironoMultiManager.mee.gotoCharSel();
		}
	}

	void onPeerLeftEvent(string participantId)
	{
		PopupManager.mee.ErrorSomeBodyLef(participantId);
	}

	void onDisconnectedFromRoomEvent()
	{
		PopupManager.mee.ErrorYouLeft(true);
	}
}
