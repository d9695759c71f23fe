/*
 * Handles taps on the game-mode screen: each left click, unless the more-games view is up, is
 * raycast into the scene, and the name of the hit object picks an action. Most actions do nothing
 * while PopupManager's blur board is active, and the multiplayer ones call authenticate instead
 * when the player is not signed in. The chosen flow is left in the public static myWorkIs.
 */
using UnityEngine;
using Prime31;

/// <summary>
/// Game-mode scene controller: every tap is raycast and routed by the name of the hit object, so
/// renaming a scene object silently disconnects its button.
/// </summary>
public class MultiSetup : MonoBehaviourGUI
{

	RaycastHit hit = new RaycastHit ();
	Ray ray;
	/// <summary>
	/// Static, so the value outlives this scene; Start sets it back to "invitations" whenever this
	/// scene opens.
	/// </summary>
	public static string myWorkIs = "";
	public GameObject profilePop;


	// Use this for initialization
	void Start ()
	{
		myWorkIs = "invitations";
		PlayGameServices.enableDebugLog (false);
		MironoMultiManager.mee.allPagesStart ();
		PopupManager.mee.hideAllPopups ();
		gameConfigs.mee.runActions (gameConfigs.LEVELCOMPLETE_page);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			if (WebViewTest.ismoreGamesShowing) {
				return;
			}
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform.name == "profileClose") {
					if (PopupManager.mee.blurBoard.activeInHierarchy == false) {
						if (profilePop) {
							profilePop.SetActive (false);
						}
					}
				}
				// Sets the target before loading the loading scene, whose Update loads
				// Loading.levelName once it is streamed and its frame count passes 150.
				if (hit.transform.name == "back") {
					if (PopupManager.mee.blurBoard.activeInHierarchy == false) {
						Loading.levelName = "Menu";
						Application.LoadLevel ("LoadingScene");
						print ("this is back button");
					}
				}
				if (hit.transform.name == "invitations") {
					if (PopupManager.mee.blurBoard.activeInHierarchy == false) {
						if (!PlayGameServices.isSignedIn())
						{
							PlayGameServices.authenticate();
						}else
						{
							GPGSMultiplayerEventListener.alreadyCheckingInvitation = true;
							myWorkIs = "invitations";
							MenuPage.isSinglePlayer = false;
							PopupManager.mee.showLoadAnimBlur();
							GPGMultiplayer.showInvitationInbox();
						}
					}
				}
				// Sets a two-player requirement before character selection; the four-player button
				// below only opens profilePop instead.
				if (hit.transform.name == "runWithFriends") {
					if (PopupManager.mee.blurBoard.activeInHierarchy == false) {
						if (!PlayGameServices.isSignedIn ()) {
							PlayGameServices.authenticate ();
						} else {
							MironoMultiManager.requiredPlayerstoStart = 2;
							MenuPage.isSinglePlayer = false;
							myWorkIs = "runWithFriends";
							PopupManager.mee.showLoadAnimBlur ();
							MironoMultiManager.mee.gotoCharSel();
						}
						if (Analytics.Instance) {
							Analytics.gua.sendEventHit ("pages", "MultiPlayer Race With 2", null, -1);
						}
					}
				}
				if (hit.transform.name == "runWithFriends4")
				{
					if (PopupManager.mee.blurBoard.activeInHierarchy == false)
					{
						if (!PlayGameServices.isSignedIn())
						{
							PlayGameServices.authenticate();
						}
						else
						{
							if (profilePop)
							{
								profilePop.SetActive(true);
							}
						}
						if (Analytics.Instance)
						{
							Analytics.gua.sendEventHit("pages", "MultiPlayer Race With 4", null, -1);
						}
					}
				}
				// Unlike the other multiplayer buttons, quickRun is not blocked by the blur board.
				if (hit.transform.name == "quickRun") {
					if (!PlayGameServices.isSignedIn ()) {
						PlayGameServices.authenticate ();
					} else {
						MenuPage.isSinglePlayer = false;
						myWorkIs = "quickrace";
						PopupManager.mee.showLoadAnimBlur ();
						
						MironoMultiManager.mee.gotoCharSel ();
					}
					if (Analytics.Instance) {
						Analytics.gua.sendEventHit ("pages", "MultiPlayer Quick Race", null, -1);
					}
				}
				// Needs neither sign-in nor a cleared blur board.
				if (hit.transform.name == "singlePlayer") {
					MenuPage.isSinglePlayer = true;
					MironoMultiManager.mee.gotoCharSel ();
				}
			}
		}
	}
}
