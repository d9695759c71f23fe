/*
 * Runs the level-fail screen: staggered iTween entrance animations, a delayed ad and more-games
 * object, a single save of coins and best distance with leaderboard and achievement submission,
 * and tap handling by raycasting onto named 3D buttons. OnGUI computes the results once the
 * player's run has stopped, and Update copies those totals into the text meshes every frame.
 */
using UnityEngine;
using System.Collections;

public class levelFail : MonoBehaviour 
{
	GUITexture menuBg;
	GUITexture audioBtn;
	GUITexture resetBtn;
	GUITexture homeBtn;
	GUITexture mGamesBtn;
	GUITexture achivements;
	GUITexture google;
	GUITexture noAds;

	public TextMesh highTxt;
	public TextMesh Distance;
	public string levelName;
	int TotalCoins;
	public TextMesh Coins;
	int TotalDistancePrev;
	int TotalDistance;
	int BestDistance;
	public GameObject title, Blank, mg;
	public GameObject[] allElements;
	bool resultsSaved;
	public GUIStyle replayStyle;
	public GUIStyle menuStyle;
	public GUIStyle MgamesStyle;
	public GUIStyle LBoardsStyle;
	public GUIStyle AchivementsStyle;
	public GUIStyle patch;
	public GUIStyle TryAgainStyle;
	public Font _font;
	/// <summary>
	/// _delay accumulates inside animateAllButtons; it starts at 0.5 and gains 0.2 per element
	/// before use.
	/// </summary>
	float  _delay = 0.5f;

	GUIStyle textStyle = new GUIStyle();
	public GUIStyle textStyle2 = new GUIStyle();
	RaycastHit hit = new RaycastHit();
	Ray ray;
	
	void Start () 
	{
		animateAllButtons();
		Invoke("ShowAd", 2.1f);
		// mg stays hidden until activeMg re-enables it two seconds later, 0.1 s before ShowAd
		// runs.
		mg.SetActive(false);
		Invoke("activeMg",2.0f);
	}

	 void ShowAd()
	{
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);
	}

	void activeMg()
	{
		mg.SetActive(true);
	}


	void animateAllButtons()
	{
		iTween.FadeFrom(title, iTween.Hash("a", 0, "time", 1, "delay",0.3f));
		iTween.MoveTo(Blank,iTween.Hash("y",-6, "time", 5,"delay",0,"tweenType",iTween.EaseType.linear));


		// Each element scales up from zero over one second, starting 0.2 s after the previous one:
		// 0.7 s, 0.9 s, 1.1 s and so on. A null entry returns from the method, so the elements
		// after it do not animate.
		foreach(GameObject go in allElements)
		{
			if(!go)return;
			_delay +=0.2f;
			iTween.ScaleFrom(go, iTween.Hash("x", 0, "y", 0,"z", 0, "time", 1,"delay",_delay));
		}
	}



	void OnGUI()
	{
		textStyle.normal.textColor=Color.white;
		textStyle.fontStyle=FontStyle.Normal;
		textStyle2.fontStyle=FontStyle.Bold;

		textStyle.font=_font;
			textStyle.fontSize = Screen.width / 18;
			textStyle2.fontSize = Screen.width / 20;

		// OnGUI can run several times per frame. resultsSaved makes saving and submitting happen once,
		// so this run's coins are not added to the stored total again.
		if(PlyerMStright.playerStraight.StopRun && !resultsSaved)
		{		
			// The run's coins are added to the stored total and written back, so TotalCoins is the
			// lifetime count that the coin achievements below test.
			TotalCoins=PlayerPrefs.GetInt(GameEnums.Coins)+Gui_PlayArea.gui.Coins;
			PlayerPrefs.SetInt(GameEnums.Coins,TotalCoins);

			TotalDistancePrev = PlayerPrefs.GetInt(GameEnums.Distance);
			TotalDistance=SmoothFollowCs. mee.distanceTraveled;
			
			// BestDistance is the larger of the stored distance and this run's; for example,
			// stored 1500 and run 2500 give 2500.
			if(TotalDistance>TotalDistancePrev)
				BestDistance= TotalDistance;
			else
				BestDistance = TotalDistancePrev;
			
			PlayGameServices.submitScore(GSConfig.LB_1,BestDistance);
			PlayGameServices.unlockAchievement(GSConfig.ACH_1,true);
			
			// Thresholds are strict: a best of exactly 2000 does not unlock the second
			// achievement, but 2001 does. Several achievements can unlock in one pass.
			if(BestDistance>2000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_2,true);
			
			if(BestDistance>3000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_3,true);
			
			if(BestDistance>4000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_4,true);
			
			if(BestDistance>5000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_5,true);
			
			if(BestDistance>10000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_6,true);
			
			if(TotalCoins>1000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_7,true);
			
			if(TotalCoins>5000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_8,true);
			
			if(TotalCoins>10000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_9,true);
			
			if(TotalCoins>50000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_10,true);

			resultsSaved =true;
		}
	}
	
	void Update () 
	{


		
		if(Input.GetMouseButtonDown(0))
		{	
			// While the more-games view is showing, taps are ignored so they do not reach the
			// buttons behind it.
			if(WebViewTest.ismoreGamesShowing)
				return;
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{  								
			// Buttons are matched by the name of the object the ray hits; the checks are
			// independent ifs, not else-if.
			if(hit.transform.name=="replay")
			{
				MironoMultiManager.mee.gotoGameMode();
				
			}
			if(hit.transform.name=="home")
			{
				Loading.levelName="Menu";
				Application.LoadLevel("LoadingScene");
				
			}
			if(hit.transform.name=="mg")
			{
				gameConfigs.moreGames();
			}
			if(hit.transform.name=="achievs")
			{
				if(!PlayGameServices.isSignedIn())
				{
					PlayGameServices.authenticate();
				}
				else
					PlayGameServices.showAchievements();
			}


			if(hit.transform.name=="linktoRunrun2")
			{
				Application.OpenURL("market://details?id=com.calvivia.runrun3d2");
				print("goto runrun2");
			}
			if(hit.transform.name=="LB")
			{
				if(!PlayGameServices.isSignedIn())
				{
					PlayGameServices.authenticate();
				}
				else
					PlayGameServices.showLeaderboard(GSConfig.LB_1,GPGLeaderboardTimeScope.AllTime);
			}
			if(hit.transform.name=="Whatsapp")
			{ 
				// Share buttons act only at full alpha; deactiveAndActive drops it to 0.4 for two
				// seconds, so repeat taps during that time are ignored.
				if (hit.transform.gameObject.renderer.material.color.a==1.0f)
				{
					StartCoroutine(deactiveAndActive(hit.transform.gameObject));
					gameConfigs.mee.shareWhatsapp("How far can you run..? http://runlinks.example/run1/wa/");
				}
			}
			if(hit.transform.name=="TWi")
			{ 
				if (hit.transform.gameObject.renderer.material.color.a==1.0f)
				{
					StartCoroutine(deactiveAndActive(hit.transform.gameObject));
					gameConfigs.mee.shareTwitter("How far can you run..? http://runlinks.example/run1/tw/");
				}
			}
			
			if(hit.transform.name=="Mess")
			{
				
				if (hit.transform.gameObject.renderer.material.color.a==1.0f)
				{
					StartCoroutine(deactiveAndActive(hit.transform.gameObject));
					gameConfigs.mee.shareFBMessenger("How far can you run..? http://runlinks.example/run1/fm/");
				}
			}
			if(hit.transform.name=="FbShare")
			{
				if (hit.transform.gameObject.renderer.material.color.a==1.0f)
				{
					StartCoroutine(deactiveAndActive(hit.transform.gameObject));
					RateMeListener.shareNew("http://promo.example/mg/runrun3d/main.png","Play the best running game on android.","I have Scored "+ PlayerPrefs.GetInt(GameEnums.Distance) + " How far can you run..?");
				}
			}

			}
						
		}
		// Written every frame, so the labels show zero until OnGUI has saved results.
		highTxt.text = BestDistance.ToString();
		Coins.text = TotalCoins.ToString();
		Distance.text = TotalDistance.ToString();
	}

	/// <summary>
	/// Dims a button to 40% alpha for two seconds, then restores full alpha; the share checks in
	/// Update depend on this exact 1.0 value.
	/// </summary>
	IEnumerator deactiveAndActive(GameObject gob)
	{
		Color _col = gob.renderer.material.color;
		_col.a= 0.40f;
		gob.renderer.material.color = _col;
		
		yield return new WaitForSeconds(2);
		_col.a= 1.0f;
		gob.renderer.material.color = _col;
		
	}
	
}
