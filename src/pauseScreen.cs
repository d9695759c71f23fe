/*
 * Lays out the pause menu's GUITexture buttons relative to screen size and, on each click,
 * hit-tests them in MovementControl. Closing hides the menu and resumes play; home resumes time
 * and loads the menu level.
 */
using UnityEngine;

public class pauseScreen : MonoBehaviour {

	GUITexture menuBg;
	GUITexture audioBtn;
	GUITexture resetBtn;
	GUITexture homeBtn;
	GUITexture mGamesBtn;
	GUITexture closeBtn;
	public string levelName;
	public Color selectedOverColor;
	// Use this for initialization
	void Start () 
	{
		levelName =Application.loadedLevelName;
		resetBtn=GameObject.Find("reset").guiTexture;
		// Insets are in pixels; the buttons are squares Screen.width/7 wide, about 183 px on a
		// 1280-wide screen, placed a tenth of the screen height up.
		resetBtn.pixelInset=new Rect((Screen.width/1.6f),(Screen.height/10),Screen.width/7,Screen.width/7);
		
		audioBtn=GameObject.Find("mute").guiTexture;
		audioBtn.pixelInset=new Rect((Screen.width/1.8f),(Screen.height/10),Screen.width/7,Screen.width/7);
		
		homeBtn=GameObject.Find("home").guiTexture;
		homeBtn.pixelInset=new Rect((Screen.width*0.10f),(Screen.height/10),Screen.width/7,Screen.width/7);

		mGamesBtn = GameObject.Find("Tgame").guiTexture;
		mGamesBtn.pixelInset=new Rect((Screen.width/3f),(Screen.height/10),Screen.width/7,Screen.width/7);
		
		closeBtn=GameObject.Find("closebutton").guiTexture;
		closeBtn.pixelInset=new Rect((Screen.width/1.4f),(Screen.height/3.8f),Screen.width/15,Screen.width/15);


		
	}
		
	// Update is called once per frame
	void Update () 
	{
	
		if(Input.GetMouseButtonDown(0))
		{
			MovementControl(Input.mousePosition);
		}
	}
	
	void MovementControl(Vector2 position)
	{
		// GetScreenRect and Input.mousePosition both use pixel coordinates from the bottom left,
		// so Contains compares them directly. The checks are separate ifs, so overlapping rects
		// can each fire.
		if(resetBtn.GetScreenRect().Contains(position))
		{
		
		}
		if(closeBtn.GetScreenRect().Contains(position))
		{
			gameObject.SetActive(false);
			Time.timeScale=1;
			Gui_PlayArea.gamePause=false;
			if(mute.mute1)
				mute.mute1=false;
			


		}
		if(mGamesBtn.GetScreenRect().Contains(position))
		{
			gameConfigs.moreGames();
			Debug.Log("goto MG");
		}
		
		if(homeBtn.GetScreenRect().Contains(position))
		{
			
			// timeScale is reset before loading because it is global and would otherwise keep the
			// menu frozen.
			Time.timeScale=1;
			Gui_PlayArea.gamePause=false;
			Application.LoadLevel("Menu");
			if(mute.mute1)
				mute.mute1=false;
		}
		
		if(audioBtn.GetScreenRect().Contains(position))
		{
			
			
		}
	}
}
