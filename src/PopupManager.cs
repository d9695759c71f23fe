/*
 * Owns the shared multiplayer overlays: a loading screen with a spinning wheel, a blur board
 * behind popups, waiting, syncing, failure and rematch popups, and a start countdown. Start sizes
 * them from Screen.width, keeps them across scene loads, hides them and publishes itself in the
 * static mee. Clicks are tested against GUITexture screen rects and raycast hits. The countdown
 * chains iTween fade callbacks that finally set every player in allPlayersDict running.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupManager : MonoBehaviour {
	float angle = 10;
	GameObject rematchPrefab;
	GUITexture rematchBox;
	public GUITexture rematchPopYes;
	public GUITexture rematchPopNo;
	
	public GUIText playerName;
	public GUIText rematchTxt;
	public GameObject joiningRoom;
	public GameObject blurBoard;
	public GameObject timerPop;
	public GameObject synicingplayerPop;
	public GameObject connectionFailPop;
	public GameObject loadingscreen;
	public GameObject waitingPop;
	public GameObject waitingPopClose;
	public Texture2D wheelTexture;
	Rect wheelPosition;
	Vector2 wheelCenter;
	public static PopupManager mee;
	RaycastHit hit = new RaycastHit ();
	Ray ray;
	public Texture2D[] timerTexts;
	/// <summary>
	/// Countdown state: timerTextIndex picks the texture from timerTexts and fadesDone counts
	/// finished fade-outs; both reset when a countdown starts.
	/// </summary>
	int timerTextIndex = 0;
	int fadesDone = 0;
	int multiTotalRuns = 0;
	bool needAnim = false;
	// Use this for initialization
	void Start () {

		// mee is set only here, so calls through PopupManager.mee reach this instance only after
		// its Start has run.
		mee = this;
		// A square Screen.width/7 wide, centred horizontally; at a 1280-pixel width, x is 640 - 91
		// = 549 (integer division) and the side is about 182.9, putting the centre near 640.
		wheelPosition = new Rect(Screen.width / 2 - Screen.width / 14, Screen.height / 2.5f, Screen.width / 7f, Screen.width / 7f);
		timerPop.guiTexture.pixelInset = new Rect(0, 0, Screen.width / 1.7f, Screen.width / 4.5f);
		blurBoard.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		joiningRoom.guiTexture.pixelInset = new Rect (0, 0, Screen.width / 1.7f, Screen.width / 4.5f);
		rematchPrefab = GameObject.Find ("rematchPrefab").gameObject;
		rematchBox = GameObject.Find ("rematchBox").guiTexture;
		// Each buttoncalculations call sits right before ydashval and zval are read, fed that
		// texture's own inset size, so keep every call paired with the line after it.
		guiControl.buttoncalculations(rematchBox.gameObject.guiTexture.pixelInset.width, rematchBox.gameObject.guiTexture.pixelInset.height, 480, 1280);
		rematchBox.pixelInset = new Rect(0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
		rematchPopYes = GameObject.Find ("rematchPopYes").guiTexture;
		guiControl.buttoncalculations(rematchPopYes.gameObject.guiTexture.pixelInset.width, rematchPopYes.gameObject.guiTexture.pixelInset.height, 480, 1280);
		rematchPopYes.pixelInset = new Rect(0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
		rematchPopNo = GameObject.Find ("rematchPopNo").guiTexture;
		guiControl.buttoncalculations(rematchPopNo.gameObject.guiTexture.pixelInset.width, rematchPopNo.gameObject.guiTexture.pixelInset.height, 480, 1280);
		rematchPopNo.pixelInset = new Rect(0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
		guiControl.buttoncalculations(waitingPopClose.gameObject.guiTexture.pixelInset.width, waitingPopClose.gameObject.guiTexture.pixelInset.height, 480, 1280);
		waitingPopClose.guiTexture.pixelInset = new Rect(0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
		waitingPop.guiTexture.pixelInset = new Rect(0, 0, Screen.width / 1.7f, Screen.width / 4.5f);
		loadingscreen.guiTexture.pixelInset = new Rect(0, 0, Screen.width / 2f, Screen.width / 6f);
		wheelCenter = new Vector2 (wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
		// Keeps this manager and each listed popup alive across Application.LoadLevel, so mee and
		// these references still work in the next scene.
		DontDestroyOnLoad(this.gameObject);
		DontDestroyOnLoad(synicingplayerPop);
		DontDestroyOnLoad(connectionFailPop);
		DontDestroyOnLoad(loadingscreen);
		DontDestroyOnLoad(waitingPop);
		DontDestroyOnLoad(waitingPopClose);
		DontDestroyOnLoad(timerPop);
		DontDestroyOnLoad(rematchPrefab);
		DontDestroyOnLoad(joiningRoom);
		DontDestroyOnLoad(blurBoard);
		synicingplayerPop.guiTexture.pixelInset = new Rect(0, 0, Screen.width / 1.5f, Screen.width / 4f);
		connectionFailPop.guiTexture.pixelInset = new Rect(0, 0, Screen.width / 1.5f, Screen.width / 4f);
		hideAllPopups();
	}
	public void ErrorYouLeft(bool errors)
	{
		// Acts only when errors is true outside the ranking page; hideAllPopups and endLoadingAnim
		// both switch blurBoard off, so it is switched on again after them to sit behind the
		// failure popup.
		if(errors && MironoMultiManager.MyGameState != MironoMultiManager.GameState.InRankingPage)
		{
			mee.hideAllPopups();
			mee.endLoadingAnim();
			connectionFailPop.SetActive(true);
			blurBoard.SetActive(true);
			MironoMultiManager.mee.gotoGameMode();
			synicingplayerPop.SetActive(false);
		}
	
	}
	
	public void ErrorSomeBodyLef(string participantId)
	{
		Debug.Log ("balatm somebody  left=="+participantId);
	}

	void OnGUI () {
		if(needAnim)
		{
			angle += 100 * Time.deltaTime;
			// The rotation is applied to GUI.matrix, so the saved matrix is restored afterwards;
			// without that, every later GUI draw would be rotated too.
			Matrix4x4 matrixBackup = GUI.matrix;
			GUIUtility.RotateAroundPivot(angle,wheelPosition.center);
			// screen rotates around this pivot
			if(loadingscreen.activeInHierarchy) {
				GUI.DrawTexture(wheelPosition,wheelTexture);
			}
			GUI.matrix = matrixBackup;	
		}
	}
	public void showLoadingAnim()
	{
		needAnim = true;
		loadingscreen.SetActive(true);
		blurBoard.SetActive(true);
	}
	/// <summary>
	/// Shows timerPop and schedules four fade-ins at 0, 1, 2 and 3 seconds, each ending in
	/// ShakeComplete; it also adds one to the stored run count and one to the stored loss count.
	/// </summary>
	public void run123AnimNowFun()
	{
		timerTextIndex = 0;
		fadesDone = 0;
		timerPop.SetActive(true);
		iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",1,"time",.5,"delay",0,"easetype","easeincubic","onComplete","ShakeComplete" ,"onCompleteTarget"  ,gameObject)); 
		iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",1,"time",.5,"delay",1,"easetype","easeincubic","onComplete","ShakeComplete" ,"onCompleteTarget"  ,gameObject)); 
		iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",1,"time",.5,"delay",2,"easetype","easeincubic","onComplete","ShakeComplete" ,"onCompleteTarget"  ,gameObject)); 
		iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",1,"time",.5,"delay",3,"easetype","easeincubic","onComplete","ShakeComplete" ,"onCompleteTarget"  ,gameObject)); 
		multiTotalRuns = PlayerPrefs.GetInt (GameEnums.MultiTotalRuns) + 1;
		PlayerPrefs.SetInt (GameEnums.MultiTotalRuns, multiTotalRuns);
		PlayerPrefs.SetInt (GameEnums.MultiLoses, PlayerPrefs.GetInt (GameEnums.MultiLoses) + 1);
	}
	void ShakeComplete()
	{
		iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",0,"time",.2,"delay",0,"onComplete","ShakeCompleteOne" ,"onCompleteTarget"  ,gameObject)); 
	}
	void ShakeCompleteOne()
	{
		// The first three calls move timerTextIndex to 1, 2 and 3 and swap textures, so timerTexts
		// needs at least four entries.
		if(timerTextIndex<3)
		{
			print ("numb : " + timerTextIndex);
			timerTextIndex ++;
			timerPop.guiTexture.texture = timerTexts[timerTextIndex];
		}
		fadesDone ++;
		print ("balatm 123 is done...?" + fadesDone);
		// fadesDone reaches 4 on the fourth fade-out, about 3 + 0.5 + 0.2 = 3.7 seconds after the
		// countdown starts, and only then do players run.
		if(fadesDone>3)
		{
			print ("balatm 123 is done.." + fadesDone);
			foreach(string participantId in MironoMultiManager.mee.allPlayersDict.Keys)
			{
				MironoMultiManager.mee.allPlayersDict[participantId].StopRun = false;
				MironoMultiManager.mee.allPlayersDict[participantId].runAnimation();
			}


		}
	}
	public void endLoadingAnim()
	{
		needAnim = false;
		loadingscreen.SetActive(false);
		blurBoard.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			if (WebViewTest.ismoreGamesShowing == false) {
				loadonclick (Input.mousePosition);
				
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.transform.name == "waitingClose") {
						hideAllPopups ();
						GPGMultiplayer.leaveRoom ();
					 print ("jalteria leave roon2");
					}
				}
			}
		}
	}
	void loadonclick (Vector2 position) {
		// GetScreenRect and Input.mousePosition both count pixels from the bottom-left, so they
		// compare directly; the activeInHierarchy test stops hidden buttons reacting.
		if (rematchPopYes.GetScreenRect().Contains(position) && rematchPopYes.gameObject.activeInHierarchy) {
			print ("balatmfi Yes button");
			
			// Emptied here and read again when the countdown ends, so it holds only players added
			// in between.
			MironoMultiManager.mee.allPlayersDict = new Dictionary<string, BasePlayerForMulti>();
			MironoMultiManager.mee.SendMessage("restartSameMatchClick2");
			MironoMultiManager.mee.gotoInGame();
			print ("this is syncing players Now 3");

			PlyerMStright.playerStraight.StopRun = true;
			mee.run123AnimNowFun ();
			rematchPrefab.gameObject.SetActive(false);
			
		} 
		if (rematchPopNo.GetScreenRect().Contains(position) && rematchPopNo.gameObject.activeInHierarchy) {
			print ("balatmfi rematch No button");
			GPGMultiplayer.leaveRoom();
			rematchPrefab.gameObject.SetActive(false);
		}
		if (waitingPopClose.guiTexture.GetScreenRect().Contains(position) && waitingPopClose.activeInHierarchy) {
			print ("jalteria leave roon1");
			hideAllPopups();
			MironoMultiManager.mee.gotoGameMode ();
			GPGMultiplayer.leaveRoom();
			print ("jalteria leave roon2");
		}
	}
	public void showRematch()
	{
		rematchPrefab.SetActive(true);
	}
	public void showLoadAnimBlur()
	{
		loadingscreen.SetActive(true);
		blurBoard.SetActive(true);
		mee.showLoadingAnim();
	}
	/// <summary>
	/// endLoadingAnim at the end clears needAnim, so the wheel stops too.
	/// </summary>
	public void hideAllPopups()
	{
		synicingplayerPop.SetActive(false);
		connectionFailPop.SetActive(false);
		loadingscreen.SetActive(false);
		waitingPop.SetActive(false);
		waitingPopClose.SetActive(false);
		joiningRoom.SetActive(false);	
		blurBoard.SetActive(false);
		rematchPrefab.SetActive(false);
		mee.endLoadingAnim ();
	}
}
