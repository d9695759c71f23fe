/*
 * Runs the main menu. On start it counts the visit, sizes each GUITexture button from the screen
 * width, and chains iTween fades, moves and scales so the title, play button and side buttons
 * appear over about four seconds. Each left-button press in Update goes to MovementControl, which
 * tests the press position against each button's screen rect. Depending on the button, it toggles
 * the settings panel, starts a game, shares, or opens leaderboards and achievements. The static
 * showSettings flag ties together the settings toggle, the close button and the play button. The
 * side camera slides between newMgPoses entries as the panel opens and closes.
 */
using UnityEngine;
using System.Collections;
using System;
using Prime31;
public class MenuPage: MonoBehaviourGUI {
	/// <summary>
	/// Start sets this to false on every menu load; Opponent reads it to choose its speed and to
	/// decide whether a fall restarts it.
	/// </summary>
	public static bool 					isSinglePlayer=true;
	public GameObject title;
	public GameObject Player;
	public GUITexture Gplus;
	public GUITexture FBShare;
	public GUITexture Settings;
	public GUITexture SettingsPop;
	public GUITexture audioBtn;
	public GUITexture settingsClose;
	public GUITexture MgBtn;
	public GUITexture Lboard;
	public GUITexture Achievments;
	public GUITexture playBtn;
	public GUITexture Store;
	public GUITexture Mg;
	/// <summary>
	/// Static, so it counts menu loads across scene reloads; Start adds one each time.
	/// </summary>
	public static int showedtimes;
	
	/// <summary>
	/// Static, so the open state survives a reload of the menu scene; the play button ignores taps
	/// while this is true.
	/// </summary>
	private static bool showSettings;

	private RaycastHit hit = new RaycastHit();
	private Ray ray = new Ray();
	AsyncOperation op;
	public GameObject moreGamesCamera; 
	/// <summary>
	/// MovementControl uses entry 0 for the closed settings state and entry 1 for the open one.
	/// </summary>
	public Vector3[] newMgPoses;
	public GUIStyle buyProSkin;
	
	void Start () {
		showedtimes++;
		gameConfigs.mee.runActions(gameConfigs.MENU_page);
		isSinglePlayer=false;
		// Sizes are integer fractions of screen width alone, so these buttons stay square; at 1080
		// px wide the settings button is 135 px and the play button 180 px.
		Settings.pixelInset=new Rect(0,0,Screen.width/8,Screen.width/8);
		// Float division keeps the panel at a fixed aspect ratio; at 1080 px wide it is 900 by
		// about 440.8 px.
		SettingsPop.pixelInset=new Rect(0,0,Screen.width/1.2f,Screen.width/2.45f);
		Lboard.pixelInset=new Rect(0,0,Screen.width/10,Screen.width/10);
		Achievments.pixelInset=new Rect(0,0,Screen.width/10,Screen.width/10);
		FBShare.pixelInset=new Rect(0,0,Screen.width/8,Screen.width/8);
		playBtn.pixelInset=new Rect(0,0,Screen.width/6,Screen.width/6);
		Store.pixelInset=new Rect(0,0,Screen.width/8,Screen.width/8);
		audioBtn.pixelInset=new Rect(0,0,Screen.width/8,Screen.width/8);
		settingsClose.pixelInset=new Rect(0,0,Screen.width/10,Screen.width/10);
		MgBtn.pixelInset = new Rect(0, 0, Screen.width / 8, Screen.width / 8);
		iTween.MoveTo(Player.gameObject,iTween.Hash("z",0,"time",5,"delay",0));
		iTween.FadeTo(title.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",0,"easetype","easeincubic"));
		// When this 1 s fade ends, after its 3.5 s delay, onComplete calls ShakeComplete on this
		// object.
		iTween.FadeTo(playBtn.gameObject,iTween.Hash("alpha",1,"time",1,"delay",3.5,"easetype","easeincubic","onComplete", "ShakeComplete", "onCompleteTarget", gameObject));
		iTween.ScaleTo(playBtn.gameObject,iTween.Hash("x",0.13,"y",0.07,"z",54.6,"time",1,"delay",3.5,"easetype","easeOutElastic"));
		
		iTween.FadeTo(Store.gameObject,iTween.Hash("alpha", 1, "time", 0.7, "delay", 3, "easetype", "easeincubic"));
		iTween.MoveTo(title.gameObject,iTween.Hash("x",-10.4,"y",17.25,"time",1,"delay",2,"easetype","easeOutElastic"));
		iTween.ScaleTo(title.gameObject,iTween.Hash("x",29,"y",29,"z",29,"time",2,"delay",2,"easetype","easeOutElastic"));
		iTween.FadeTo(title.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",0,"easetype","easeincubic"));
		
		iTween.FadeTo(Settings.gameObject,iTween.Hash("alpha",1,"time", 0.5,"delay",2,"easetype","easeincubic"));
		iTween.FadeTo(Mg.gameObject,iTween.Hash("alpha",1,"time", 0.5,"delay",2,"easetype","easeincubic"));
		iTween.FadeTo(FBShare.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",3,"easetype","easeincubic"));
		iTween.FadeTo(Lboard.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",3.2,"easetype","easeincubic"));
		iTween.FadeTo(Achievments.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",3.2,"easetype","easeincubic"));
		StartCoroutine(PlayAudio());
		MironoMultiManager.mee.allPagesStart();

        // This is the same slide that closing settings uses, but with a 2 s delay so it lands
        // together with the intro.
        moveMoregameCAM(0,2);
	}
	void moveMoregameCAM(int _index,float delay)
	{
		// This tween takes zero time, so it jumps the camera 30 units along +x from entry 0,
		// whatever _index is. The next tween then slides it to the chosen entry over 0.5 s. Both
		// tweens use local position.
		iTween.MoveTo(moreGamesCamera, iTween.Hash("position", newMgPoses[0]-new Vector3(-30f, 0f, 0f), "time",0,"delay",0,"islocal",true));
		iTween.MoveTo(moreGamesCamera, iTween.Hash("position", newMgPoses[_index], "time",0.5f,"delay",delay,"islocal",true));
	}
	void ShakeComplete() {
		Debug.Log("The shake completed!");
	}
	void MovementControl(Vector2 position) {
		// While the more-games view is showing, every tap is ignored, so no menu button reacts
		// underneath it.
		if(WebViewTest.ismoreGamesShowing)
			return;
		// Each button test is independent, so a tap inside overlapping rects triggers every one of
		// them.
		if (Settings.GetScreenRect().Contains(position)) {
			if(!showSettings)
			{
				show(true);
				showSettings=true;
				moveMoregameCAM(1,0.2f);
			}
			else{
				show(false);
				showSettings=false;
				moveMoregameCAM(0,0.2f);
			}
		}
		if (settingsClose.GetScreenRect().Contains(position)) {
			// show(false) starts the closing tweens now, but showSettings clears only 0.5 s later,
			// so the play button keeps ignoring taps until then.
			Invoke ("hideSettings", 0.5f);
			show(false);
			moveMoregameCAM(0,0.2f);
		}
		if (playBtn.GetScreenRect().Contains(position)) 
		{
			// Alpha above zero means the intro fade has begun; while the settings panel is open,
			// play does nothing.
			if(playBtn.color.a>0 && !showSettings)
			{
				MironoMultiManager.mee.gotoGameMode();
			}
		}
		if (FBShare.GetScreenRect().Contains(position)) 
		{
			RateMeListener.shareNew("http://games.example/mg/runrun3d/main.png","Play the best running game on android.",
			                        "How much you can score  How far can you run..?");
		}

        if (Lboard.GetScreenRect().Contains(position)) 
		{
			// When signed out, a tap only starts sign-in; a later tap after sign-in shows the
			// all-time board.
			if(!PlayGameServices.isSignedIn())
				PlayGameServices.authenticate();
			else
				PlayGameServices.showLeaderboard(GSConfig.LB_1,GPGLeaderboardTimeScope.AllTime);
		}
		if (Achievments.GetScreenRect().Contains(position)) 
		{
			if(!PlayGameServices.isSignedIn())
				PlayGameServices.authenticate();
			else
				PlayGameServices.showAchievements();
		}
	}
	void hideSettings()
	{
		showSettings=false;
	}
	
	/// <summary>
	/// Over 1 s, this moves the buttons along x and the panel along y while fading them. When
	/// hidden, the buttons sit at x -0.2 and the panel at y -0.3, past the left and bottom edges of
	/// the viewport-space positions that GUITexture uses.
	/// </summary>
	void show(bool visible)
	{
		if(visible)
		{
			iTween.MoveTo(audioBtn.gameObject, iTween.Hash("x", 0.13f, "time",1,"delay",0));
			iTween.FadeTo(audioBtn.gameObject, iTween.Hash("alpha", 1, "time",1,"delay",0));
			iTween.MoveTo(settingsClose.gameObject, iTween.Hash("x", 0.83f, "time",1,"delay",0));
			iTween.FadeTo(settingsClose.gameObject, iTween.Hash("alpha", 1, "time",1,"delay",0));
			iTween.MoveTo(MgBtn.gameObject, iTween.Hash("x", 0.7, "time",1,"delay",0));
			iTween.FadeTo(MgBtn.gameObject, iTween.Hash("alpha", 1, "time",1,"delay",0));

			iTween.MoveTo(SettingsPop.gameObject, iTween.Hash("y", 0.095f, "time",1,"delay",0));
			iTween.FadeTo(SettingsPop.gameObject, iTween.Hash("alpha", 1, "time",1,"delay",0));
		}
		else{
			iTween.MoveTo(audioBtn.gameObject, iTween.Hash("x", -0.2f, "time",1,"delay",0));
			iTween.FadeTo(audioBtn.gameObject, iTween.Hash("alpha", 0, "time",1,"delay",0));
			iTween.MoveTo(settingsClose.gameObject, iTween.Hash("x", -0.2f, "time",1,"delay",0));
			iTween.FadeTo(settingsClose.gameObject, iTween.Hash("alpha", 0, "time",1,"delay",0));
			iTween.MoveTo(MgBtn.gameObject, iTween.Hash("x", -0.2f, "time",1,"delay",0));
			iTween.FadeTo(MgBtn.gameObject, iTween.Hash("alpha", 0, "time",1,"delay",0));
			iTween.FadeTo(SettingsPop.gameObject, iTween.Hash("alpha", 0, "time",1,"delay",0));
			iTween.MoveTo(SettingsPop.gameObject, iTween.Hash("y", -0.3f, "time",1,"delay",0));
		}
	}
	IEnumerator PlayAudio()
	{
		yield return new WaitForSeconds (1.5f);
		audio.Play ();
	}

	private void Update(){
		
		// Input.mousePosition is in pixels from the bottom-left, the same space GetScreenRect
		// uses, so it passes straight to the hit tests.
		if(Input.GetMouseButtonDown(0)){
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)) {
				if(hit.transform.name=="PlayButton"){
				}
			}
            
			MovementControl(Input.mousePosition);
		}
		
	}
}
