/*
 * Persistent singleton that fetches a remote XML ad configuration at startup and turns it into
 * per-page action lists. If that fails it tries a second URL, then a bundled Resources copy. Start
 * seeds PlayerPrefs defaults and requests the primary XML; on failure it hands the rest of startup
 * to loadBackupUrl, which in turn calls forlocalXML, and all three parsers fill the same static
 * lists and link fields through checkpages. runActions is then called with a page name, walks that
 * page's list and triggers interstitials, rating prompts or the HTML banner. Update handles the
 * back key and taps on the optional promo image.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Xml;

public class gameConfigs : MonoBehaviour 
{ 
	/// <summary>
	/// Set in Awake to the instance whose Awake ran most recently.
	/// </summary>
	public static gameConfigs mee = null;

	//basic config Check these before game build.*******************************************************************
	public static bool ForMobile = true; 
	/// <summary>
	/// Action names to run per page, appended by checkpages while the config is parsed and read by
	/// loadActions; there is one list for each page string below, in the same order.
	/// </summary>
	public static List<string> MENUfs=new List<string>(); 
	public static List<string> INGAMEfs=new List<string>();
	public static List<string> LEVELCOMPLETEfs=new List<string>();
	public static List<string> LEVELFAILfs=new List<string>();

	/// <summary>
	/// Page keys passed to runActions; each one selects one of the lists above.
	/// </summary>
	public static string MENU_page="menupage";		 
	public static string INGAME_page="ingamepage";		 
	public static string LEVELCOMPLETE_page="levelcompletpage";
	public static string LEVELFAIL_page="levelfailpage";
	 
	/// <summary>
	/// The parsers here add only ACTION_Chart and ACTION_Admob to the lists, and loadActions acts
	/// on just those two.
	/// </summary>
	public static string ACTION_Rate="Actionrate";
	public static string ACTION_Promo="Actionpromo";
	public static bool promoRequire=false;
	public static string ACTION_Admob="Actionadmob";
	public static string  ACTION_Chart="Actionchartboost";
	
	/// <summary>
	/// Filled from the mg1 or mg2 node, depending on ImageLoader.mee.isPortraitGame; moreGames
	/// loads moregameLinkNormal into the web view.
	/// </summary>
	public static string  moregameLinkNormal="";
	public static string  moregamelinkExit="";	
	public static string  menuAdClickLink="";
	public static string  bannerHtmlLink = "https://s3-us-west-2.amazonaws.com/htmltimuz/levelcompleteadd.html";
	//basic config80808080808080808080808080808080808080808080808080808080808080808080808080808080808080808080808080
  
	public static string NoAdsDone="noadsdata";		   
	/// <summary>
	/// Counts interstitials shown through showAbMobAdFinal5.
	/// </summary>
	public static int adMobsCount=0;
	/// <summary>
	/// Static, so the first-menu ad preload in runActions happens once per process rather than once
	/// per menu visit.
	/// </summary>
	private static bool firstTimeAdmob=true;

	/// <summary>
	/// Passed with gameName to the Android side in Start.
	/// </summary>
	public string adMobID="";  
	public static string ImgPath = "forshare.png";
	public static string gamePackageID = "com.timuzsolutions.freeball3d2";

	/// <summary>
	/// Selects the XML node named g plus this number; 0 is treated as unset and replaced with 1
	/// before parsing.
	/// </summary>
	public int gameXML_ID = 0;

	/// <summary>
	/// Minimum seconds between interstitials; Start derives requestAt and adshowenAt from it.
	/// </summary>
	public int AdmobTimer = 90;
 	public string gameName="yourgamename";  
	/// <summary>
	/// Time of the last interstitial; the initial -90 matches the default AdmobTimer, so the first
	/// check already passes.
	/// </summary>
	private float adshowenAt= -90;
	/// <summary>
	/// Delay in seconds after showing an interstitial before the next one is requested; reset to
	/// AdmobTimer - 15 after parsing.
	/// </summary>
	private int requestAt = 75;

	private string backupLink="https://bribevia.example/mg/allcomman.xml";
	private string menuAdImgPath ="";
	private string action="";		 
	private int k;
	public string localNotifText="Tap to run now..";
	
	/// <summary>
	/// Set by any parser when the mpad node has need="true"; when it is false, startup loads the
	/// menu scene directly.
	/// </summary>
	private bool needMenuAd=false;
	
	/// <summary>
	/// Reassigned before each Android call rather than cached.
	/// </summary>
	static public AndroidJavaClass jo; 
	private string popupImgLink="";
	/// <summary>
	/// Promo image built by LoadPopup; it is null until that download succeeds, which is why every
	/// user checks it first.
	/// </summary>
	private GameObject menuImg; 
	public static string imgLinkTo="";

	public static string needChartBoost="";

	/// <summary>
	/// Seconds that must pass after popUpTiming before a rating prompt may be shown.
	/// </summary>
	public int ratingTimeInSec = 180;
	/// <summary>
	/// Reference time for the rating prompt; set to Time.time after parsing and pushed forward
	/// after each prompt.
	/// </summary>
	private float popUpTiming = 1f;

	
	/// <summary>
	/// DontDestroyOnLoad keeps this object, its lists and the popup alive across scene loads.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(this.gameObject);
		print("AWAke function called in gameconfigs");
		mee = this;
	}

	/// <summary>
	/// Returns IEnumerator so Unity runs it as a coroutine and it can wait for the download.
	/// </summary>
	IEnumerator Start () 
	{	   	
		// The key is written before the request starts, so installstore is tried only on the first
		// launch, whether or not it reaches the server.
		if(!PlayerPrefs.HasKey("firsttimeinstall"))
		{
			PlayerPrefs.SetString("firsttimeinstall","true");
			StartCoroutine(installstore());  
		}
		// SendMessage targets this same GameObject; with default options Unity logs an error if no
		// component there has addScriptss.
		gameObject.SendMessage("addScriptss");
		
		AndroidJavaClass jclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
		jclass.CallStatic("SetIDsToJar",adMobID, gameName);
		
		// Defaults are written only for missing keys, so existing progress and purchases are kept.
		if (!PlayerPrefs.HasKey(GameEnums.Char2Unlocked))
		{
			PlayerPrefs.SetString (GameEnums.Char2Unlocked, "false");
		}
		
		if (!PlayerPrefs.HasKey (GameEnums.Char3Unlocked))
		{
			PlayerPrefs.SetString (GameEnums.Char3Unlocked, "false");
		}
		
		if (!PlayerPrefs.HasKey (NoAdsDone))
		{
			PlayerPrefs.SetString (NoAdsDone, "false");
		}
		
		if (!PlayerPrefs.HasKey (GameEnums.Distance))
		{
			PlayerPrefs.SetInt (GameEnums.Distance, 0);
		}

		if (!PlayerPrefs.HasKey (GameEnums.Coins))
		{
			PlayerPrefs.SetInt (GameEnums.Coins, 0);
		}	
		
		//xml taking from S3...or..bribevia
		if(gameXML_ID == 0)
		{
			gameXML_ID = 1; // this is here just for safety purpose...
			Debug.LogError("Nullll Error...again you forgot to change gameXML_ID..?");
		}
		string url = "https://s3-us-west-2.amazonaws.com/xmltimuz/allcomman.xml";
		WWW www = new WWW(url);  
		// Waits here until the download finishes or fails.
		yield return www;
		if (www.error == null)
		{		
			
			XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
			xmlDoc.LoadXml(www.text);
		
			Debug.Log("xml taken from S3 server");

			//Menu Ad Configs
			XmlNode formenuadnode = xmlDoc.SelectNodes ("gameconfigs/mpad") [0];
			// Index [0] takes the first matching node; attribute values are compared as exact
			// strings.
			if (formenuadnode.Attributes.GetNamedItem ("need").Value == "true")
			{
				if(ImageLoader.mee.isPortraitGame)menuAdImgPath = formenuadnode.Attributes.GetNamedItem("img1").Value;
				else menuAdImgPath = formenuadnode.Attributes.GetNamedItem("img2").Value;
				needMenuAd =true;
 		     
				menuAdClickLink = formenuadnode.Attributes.GetNamedItem ("linkto").Value;
				print ("menu link to " + menuAdClickLink);
			}  
			
			
			// Chart && admob Configs.
			XmlNode menu_chart_admob=xmlDoc.SelectNodes("gameconfigs/g"+gameXML_ID)[0];
			// The st attribute holds underscore-separated parts: part 0 goes to the menu ad image
			// loader, parts 1 and 2 are page digit strings for the Chart and Admob actions, and an
			// optional part 3 is the promo flag. For "a_13_24_1", Chart runs on the menu and
			// level-complete pages, Admob runs on in-game and level-fail, and the promo image is
			// loaded.
			string[] tempmenu_chart_admob=(menu_chart_admob.Attributes.GetNamedItem("st").Value).Split ('_');
 			if(needMenuAd && tempmenu_chart_admob[0]!=null)
			{
  				ImageLoader.mee.loadImageForMenuAd(tempmenu_chart_admob[0],menuAdImgPath);	
			}
 	
			if(tempmenu_chart_admob[1]!=null)
			{
 				checkpages(tempmenu_chart_admob[1],ACTION_Chart);	  
			}
			if(tempmenu_chart_admob[2]!=null)
			{
				checkpages(tempmenu_chart_admob[2],ACTION_Admob);	  
			} 
			
			
			//moregames Configs
			XmlNode nodemoregameslinks;
			if(ImageLoader.mee.isPortraitGame)nodemoregameslinks= xmlDoc.SelectNodes ("gameconfigs/mg1") [0];
			else nodemoregameslinks= xmlDoc.SelectNodes ("gameconfigs/mg2") [0];
			
			moregameLinkNormal = nodemoregameslinks.Attributes.GetNamedItem ("linkto").Value;
			moregamelinkExit = nodemoregameslinks.Attributes.GetNamedItem ("exitlinkto").Value;
	

			
			//popup Configs
			XmlNode nodepopuplinks= xmlDoc.SelectNodes ("gameconfigs/promo") [0];
			// Unlike the backup and local parsers, this one also needs a fourth st part that
			// parses to 1; TryParse leaves promoFlag at 0 for a non-number, so the promo is
			// skipped.
			if (nodepopuplinks.Attributes.GetNamedItem ("need").Value == "true" &&  tempmenu_chart_admob.Length>3)
			{				
				int promoFlag;
				int.TryParse(tempmenu_chart_admob[3],out promoFlag);
				if(promoFlag==1)
				{
					StartCoroutine(LoadPopup(nodepopuplinks.Attributes.GetNamedItem ("popupimg").Value));
					popupImgLink = nodepopuplinks.Attributes.GetNamedItem ("linkto").Value; 	 				
				}

			}			 
			// Runs only after the link fields above have been set.
			WebViewTest.mee.InitWebViewWithLinksMirono();

		} 
		else 
		{
			Debug.Log("Unity XMl ERROR111: "+ www.error); 
			// yield break ends Start here, so the timer setup, scene load and notification below
			// are left to loadBackupUrl, which repeats them.
			StartCoroutine(loadBackupUrl()); //url...
			Analytics.gua.sendEventHit("gamexml", "s3error", null, -1);
			yield break;
		} 
		// With the default AdmobTimer of 90, requestAt = 75 and adshowenAt = -90, so Time.time >
		// -90 + 90 holds at any positive time and the first ad check can show one.
		requestAt = AdmobTimer-15;//when value is close set adshowenat
		adshowenAt = -AdmobTimer;//to always show at start // when in seconds = "-" equal
		// Starts the rating-prompt clock, so no prompt appears for ratingTimeInSec seconds after
		// the config loads.
		popUpTiming = Time.time;

		print("Rovan(TM) Adsetup_Version_4.5, this Should Be ONE time only ***********rovantm.requestAt:"+ requestAt + "adshowenAt:" +adshowenAt);  
		// Both conditions must hold; the braces belong to the inner if.
		if(ForMobile)
			if(ImageLoader.needChartBoost)
		{
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default); //first we have to initliaze this.
		}
		//for no ads...
		if (!PlayerPrefs.HasKey (NoAdsDone))
		{
			PlayerPrefs.SetString (NoAdsDone, "false");
		}
		if (!PlayerPrefs.HasKey ("rated"))
		{
			PlayerPrefs.SetString ("rated", "false");
		}

		
		// When needMenuAd is true, no scene is loaded here.
		if(!needMenuAd)//if don't need menu....//need ad... 
		{
			Debug.Log("rovantm No need menuAd going menu");
			Application.LoadLevel(ImageLoader.mee.menuLevelName);
		}
		
		localnotif();
		if(gameName == "yourgamename")
		{
			Debug.LogError("hellloo error gamename not mentioned...");
		}
	}//end of start()
	/// <summary>
	/// Second source, tried only after the primary download fails. It parses the same nodes the
	/// same way, except that the promo ignores the st flag. On failure it calls forlocalXML, so the
	/// setup after the if/else runs whichever source succeeded.
	/// </summary>
	IEnumerator loadBackupUrl()
	{	
		if(gameXML_ID == 0)
		{
			gameXML_ID = 1; // this is here just for safety purpose...
			Debug.LogError("Nullll Error...again you forgot to change gameXML_ID..?");
		}
		WWW www = new WWW(backupLink);  
		yield return www;
		if (www.error == null)
		{		
			Debug.Log("xml taken from bribevia server");
			XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
			xmlDoc.LoadXml(www.text);
	
			//Menu Ad Configs
			XmlNode formenuadnode = xmlDoc.SelectNodes ("gameconfigs/mpad") [0];
			if (formenuadnode.Attributes.GetNamedItem ("need").Value == "true")
			{
				if(ImageLoader.mee.isPortraitGame)menuAdImgPath = formenuadnode.Attributes.GetNamedItem("img1").Value;
				else menuAdImgPath = formenuadnode.Attributes.GetNamedItem("img2").Value;
				needMenuAd =true;
				menuAdClickLink = formenuadnode.Attributes.GetNamedItem ("linkto").Value;
				print ("menu link to " + menuAdClickLink);
			}
			
			
			// Chart && admob Configs.
			XmlNode menu_chart_admob=xmlDoc.SelectNodes("gameconfigs/g"+gameXML_ID)[0];
			string[] tempmenu_chart_admob=(menu_chart_admob.Attributes.GetNamedItem("st").Value).Split ('_');
			if(needMenuAd && tempmenu_chart_admob[0]!=null)
			{
				ImageLoader.mee.loadImageForMenuAd(tempmenu_chart_admob[0],menuAdImgPath);	
			}
			
			if(tempmenu_chart_admob[1]!=null)
			{
				checkpages(tempmenu_chart_admob[1],ACTION_Chart);	  
			}
			if(tempmenu_chart_admob[2]!=null)
			{
				checkpages(tempmenu_chart_admob[2],ACTION_Admob);	  
			} 
			
			
			//moregames Configs
			XmlNode nodemoregameslinks ;
			if(ImageLoader.mee.isPortraitGame)nodemoregameslinks= xmlDoc.SelectNodes ("gameconfigs/mg1") [0];
			else nodemoregameslinks= xmlDoc.SelectNodes ("gameconfigs/mg2") [0];
			
			moregameLinkNormal = nodemoregameslinks.Attributes.GetNamedItem ("linkto").Value;
			moregamelinkExit = nodemoregameslinks.Attributes.GetNamedItem ("exitlinkto").Value;
			
			
			
			//popup Configs
			 XmlNode nodepopuplinks= xmlDoc.SelectNodes ("gameconfigs/promo") [0];
			if (nodepopuplinks.Attributes.GetNamedItem ("need").Value == "true")
			{
				StartCoroutine(LoadPopup(nodepopuplinks.Attributes.GetNamedItem ("popupimg").Value));
				popupImgLink = nodepopuplinks.Attributes.GetNamedItem ("linkto").Value; 			
			}

			WebViewTest.mee.InitWebViewWithLinksMirono();
			
		}
		else
		{			
			Debug.Log("Unity XMl Backup Bribevia ERROR22: "+ www.error);
			Analytics.gua.sendEventHit("gamexml", "timuzerror", null, -1);
			// Loads the bundled copy synchronously; execution then continues with the shared setup
			// below.
			forlocalXML();
		}
		requestAt = AdmobTimer-15;//when value is close set adshowenat
		adshowenAt = -AdmobTimer;//to always show at start // when in seconds = "-" equal
		popUpTiming = Time.time;
		
		print("Rovan(TM) Adsetup_Version_4.5, this Should Be ONE time only ***********rovantm.requestAt:"+ requestAt + "adshowenAt:" +adshowenAt);  
		if(ForMobile)
			if(ImageLoader.needChartBoost)
		{
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default); //first we have to initliaze this.
		}
		//for no ads...
		if (!PlayerPrefs.HasKey (NoAdsDone))
		{
			PlayerPrefs.SetString (NoAdsDone, "false");
		}
		if (!PlayerPrefs.HasKey ("rated"))
		{
			PlayerPrefs.SetString ("rated", "false");
		}
		
		if(!needMenuAd)//if don't need menu....//need ad... 
		{
			Debug.Log("rovantm No need menuAd going menu");
			Application.LoadLevel(ImageLoader.mee.menuLevelName);
		}
		
		localnotif();
		if(gameName == "yourgamename")
		{
			Debug.LogError("hellloo error gamename not mentioned...");
		}
		
	}

	public static void buyPro()
	{
		Application.OpenURL("market://details?id=com.timuzsolutions.transporter3d");
	}


	/// <summary>
	/// Called for each Admob entry in a page's list. It shows an interstitial when more than
	/// AdmobTimer seconds have passed since the last one and no-ads isn't bought; otherwise it
	/// falls back to a rating prompt.
	/// </summary>
	private void showAbMobAdFinal5()
	{
		print("rovantm showAbMobAd in showAbMobAdFinal");
		// For example, with AdmobTimer 90 and the last ad shown at 100, any page needing an ad
		// before 190 goes to the rating branch instead.
		if(Time.time > adshowenAt+AdmobTimer && PlayerPrefs.GetString(NoAdsDone)!="true") 
		{	
			adshowenAt = Time.time; // showtime update
		
			print("rovantm unity showing admob1"); 
			AndroidJavaClass jclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
			jclass.CallStatic<string> ("SHOWADMOB");  
			
			// Schedules a preload of the next interstitial requestAt seconds later, 75 by default,
			// which is ahead of the 90-second gap.
			Invoke("nextRequest", requestAt);  
			adMobsCount++;
			print("adMobsCount"+adMobsCount);
		}
		else
		{			
			print("rovantm showing rating1");
			// With ratingTimeInSec 180 and popUpTiming 0, prompts can start after 180 s.
			if(Time.time > popUpTiming + ratingTimeInSec)
			{
				if(PlayerPrefs.GetString ("rated") == "false")
				{					
					jo = new AndroidJavaClass("com.example.passmsg.MainActivity");						
					jo.CallStatic("SHOWRATING");  
					print("rovantm showing rating2");
					// Pushes the clock forward: if the prompt is shown at 200, popUpTiming becomes
					// 560, so the next prompt waits until after 740, three intervals later.
					popUpTiming = Time.time + (ratingTimeInSec*2); //if shown ....plus 2 times time. //Next time onwards
				}
				else
				{
					print("rovan tm already rated..");
				}
			}
			else
			{
				print("rovantm no rating popup..");
			}			
		}
	}

	/// <summary>
	/// Invoked by name from showAbMobAdFinal5 to preload the next interstitial.
	/// </summary>
	private void nextRequest()
	{ 
		jo = new AndroidJavaClass("com.example.passmsg.MainActivity");						
		jo.CallStatic("LOADADMOB");   
		print("rovantm requesteddd admob...");
	}


	 
	/// <summary>
	/// Called every frame from Update; handles the Android back key, which Unity reports as Escape.
	/// </summary>
	private void forRateCheck()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
 			Debug.Log ("unity Clicked...onEscp");
			// If the more-games view is open, back closes it and restores the banner when the
			// banner flag is set. Otherwise back hides any banner and calls myStart2.
			if(WebViewTest.ismoreGamesShowing)
			{
				Debug.Log ("unity Hidinggg clicked hidWebView");
				WebViewTest.mee.hidWebView();
				if(WebViewTest.isBannerShowing)WebViewTest.mee.myStart(true);

				
			}
			else
			{
				Debug.Log ("unity EEEEEEEEEEEEEscape clicked"+WebViewTest.mee);
				if(WebViewTest.isBannerShowing)WebViewTest.mee.hidWebView();
				WebViewTest.mee.myStart2();
			}
		}
	}

	 
	 
	 void localnotif()
	{	
		PushNotificationsAndroid pushManager = new PushNotificationsAndroid();
		// 86400 is one day counted in seconds.
		pushManager.scheduleLocalNotification(localNotifText,86400);		  
	}
	
	
	void Update () 
	{   
		forRateCheck();
 
		// Taps are handled on release and checked against the promo image.
		if(Input.GetMouseButtonUp(0))
		{
			MovementControl(Input.mousePosition);
		}
	}

	
	
	/// <summary>
	/// Does nothing unless ForMobile is true. It runs the action list for the given page string,
	/// updates the GPLUS flag on the Android side and records a page event. A page that matches
	/// none of the four keys only reaches the banner check at the end.
	/// </summary>
	public void runActions(string page)
	{
		if(!ForMobile)
		{
			print("runActions..You Don't Have Mobile..?"+page);
			return;
		}
		print("rovantm Running ADActions"+page+" firsttimeAd"+firstTimeAdmob);
		 
		if (page == MENU_page)
		{
 			loadActions(MENUfs);

			jo = new AndroidJavaClass("com.example.passmsg.MainActivity");						
			jo.CallStatic("GPLUS","false");
			 	
			Analytics.gua.sendEventHit("pagesn", "Menu", null, -1);

			// Sign-in is attempted only while firstTimeAdmob is still true.
			if(firstTimeAdmob && !PlayGameServices.isSignedIn()) 
			{
				PlayGameServices.authenticate(); 	
			}

			// Preloads the first interstitial once; firstTimeAdmob stays true while no-ads is
			// bought, since only this branch clears it.
			if(firstTimeAdmob && PlayerPrefs.GetString (NoAdsDone)!="true" )
			{
				jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
				jo.CallStatic("LOADADMOB");
				print("rovantm requesteddd admob...");
				firstTimeAdmob = false; //for first time only...
 
			}
			if(menuImg)menuImg.SetActive(false);

		}
		else if (page == INGAME_page)
		{
			
			loadActions(INGAMEfs); 
			
			jo = new AndroidJavaClass("com.example.passmsg.MainActivity");						
			jo.CallStatic("GPLUS","f");	
			 
			print("rovantm Inmgame...");
 			
			if (WebViewTest.mee.webview != null) 
			{
				print("Rovantm loading BAnner...");
				// The top margin leaves the banner the bottom part of the screen. With integer
				// division, a 1280-pixel-high screen gives 1280/100 = 12 and 12*18 = 216, so the
				// margin is 1064 and the banner gets a 216-pixel strip.
				WebViewTest.mee.webview.SetMargins (0, Screen.height - Screen.height/100*18, 0, 0);

				WebViewTest.mee.webview.LoadURL (bannerHtmlLink);	 
			}
			if(menuImg)menuImg.SetActive(false);
			Analytics.gua.sendEventHit("pagesn", "INGame", null, -1);
		}
		else if (page == LEVELCOMPLETE_page)
		{ 				
 			loadActions(LEVELCOMPLETEfs);	 
			print("rovantm in LEVELCOMPLETE_page");
			jo = new AndroidJavaClass("com.example.passmsg.MainActivity");						
			jo.CallStatic("GPLUS","true");	

			// The promo image, if loaded, is shown only on the level-complete and level-fail pages
			// and hidden on menu and in-game.
			if(menuImg)menuImg.SetActive(true);
			 
			Analytics.gua.sendEventHit("pagesn", "LComplete", null, -1);
		}
		else if (page == LEVELFAIL_page)
		{ 				
 			loadActions(LEVELFAILfs);	 
			print("rovantm in LEVELFAIL_page");
			jo = new AndroidJavaClass("com.example.passmsg.MainActivity");						
			jo.CallStatic("GPLUS","true");	
			
			if(menuImg)menuImg.SetActive(true);

			Analytics.gua.sendEventHit("pagesn", "LFail", null, -1);
		}

		// Any page except level fail hides a showing banner and clears its flag; the in-game
		// branch loads the banner URL into the web view but doesn't set the flag.
		if(WebViewTest.isBannerShowing)
			if(page != LEVELFAIL_page)
		{
			WebViewTest.isBannerShowing = false;
			if(WebViewTest.mee)WebViewTest.mee.hidWebView();
		}
			
			
	}

	/// <summary>
	/// Walks a page's action list in order, so a name listed twice runs twice.
	/// </summary>
	void loadActions(List<string> allActions)
	{
		// k and action are fields shared with checkpages, so these loops must not run nested.
		for(k=0;k<allActions.Count;k++)
		{
			action=allActions[k];
			Debug.Log("unity Run Action****************"+action); 
			if(action == ACTION_Admob)
			{
				showAbMobAdFinal5();
			}	
			else if(action == ACTION_Chart && PlayerPrefs.GetString (NoAdsDone)!="true")
			{
				// The handler lives on another component of this GameObject.
				gameObject.SendMessage("showappodeal"); 
			}
		}
	}


	/// <summary>
	/// Static, and needs WebViewTest.mee to be set; it calls myStart(false) even when no web view
	/// exists.
	/// </summary>
	public static void moreGames()
	{
		if(WebViewTest.mee.webview != null) 
		{
			WebViewTest.mee.webview.LoadURL (moregameLinkNormal);
			// Zero margins make the view fill the screen, unlike the banner's top margin.
			WebViewTest.mee.webview.SetMargins(0, 0, 0, 0);
		}
		WebViewTest.mee.myStart(false);
	}


	public static void showBanner()
	{
		if(WebViewTest.mee.webview != null) 
		{
			print("Rovantm showing BAnner...");
			WebViewTest.mee.webview.SetMargins(0, Screen.height - Screen.height/100*18, 0, 0);
			
			WebViewTest.mee.webview.LoadURL (bannerHtmlLink);
		}
		else
		{
			print("Rovantm Not showing BAnner...");
		}
		WebViewTest.mee.myStart(true); 
	}


	/// <summary>
	/// Each digit of pageDigits adds the action to one page list: 1 menu, 2 in-game, 3 level
	/// complete, 4 level fail; other characters are ignored. For "1233" the action goes to the menu
	/// list once, in-game once and level complete twice, so it runs twice there.
	/// </summary>
	void checkpages(string  pageDigits,string action  )
	{
		for(k=0;k<pageDigits.Length;k++) // for ex. 12333
		{
			if(pageDigits[k]=='1')
			{
				print("rovantm Action Menu="+action);
				MENUfs.Add(action);
			}
			else if(pageDigits[k]=='2')
			{
				print("rovantm Action Ingame="+action);
				INGAMEfs.Add(action);
			}
			else if(pageDigits[k]=='3')
			{
				print("rovantm Action LevelComplete="+action);
				LEVELCOMPLETEfs.Add(action);
			}
			else if(pageDigits[k]=='4')
			{
				print("rovantm Action Levelfail="+action);
				LEVELFAILfs.Add(action);
			}
		}
	}


    /// <summary>
    /// Downloads the promo image and builds a hidden GUITexture that persists across scenes;
    /// runActions shows it on result pages, and MovementControl opens popupImgLink when it is
    /// tapped.
    /// </summary>
    IEnumerator LoadPopup(string popupImg )
	{
		Debug.Log("----- IEnumerator LoadImage----:"+"imgg");
		WWW www2 = new WWW (popupImg);// url change here....	
		yield return www2;	
		if (www2.error == null)
		{
			
			menuImg = new GameObject();
			DontDestroyOnLoad (menuImg);
			menuImg.AddComponent("GUITexture");			  
			
			// Zero scale lets the pixel inset alone set the on-screen size: a square 18% of the
			// screen width on each side.
			menuImg.transform.localScale=Vector3.zero;
			menuImg.guiTexture.pixelInset = new Rect(0,0,Screen.width*0.18f,Screen.width*0.18f);  
			// x and y are viewport fractions, putting the image's lower-left corner 78% across and
			// 38% up the screen.
			menuImg.transform.position=new Vector3(0.78f,0.38f,11); 
			
			menuImg.guiTexture.texture = www2.texture;
			// Starts hidden until runActions shows it.
			menuImg.SetActive(false);
			
		} //this is for menu and levelcomplete img
		else 
		{
			print("rovantm popup png NOT loaded="); 
		}        
		
	}
	/// <summary>
	/// Lets other scripts move, resize or hide the popup; each does nothing if the image hasn't
	/// loaded.
	/// </summary>
	public void setPoupPos(float xx,float yy,int zz)
	{
		if(menuImg)
			menuImg.transform.position=new Vector3(xx,yy,zz); 
	}
	/// <summary>
	/// Side length is allsize times the screen width, so 0.18 gives the default size.
	/// </summary>
	public void setPoupSize(float allsize)
	{
		if(menuImg)
			menuImg.guiTexture.pixelInset = new Rect(0,0,Screen.width*allsize,Screen.width*allsize);  
	}
	public void hidePoup()
	{
		if(menuImg)
			menuImg.SetActive(false);
	}
	/// <summary>
	/// Hides the popup when either of these two named scenes loads.
	/// </summary>
	void OnLevelWasLoaded(int level)//to remove the adpopup at some scenes
	{
		if(Application.loadedLevelName == "LoadingScene" || Application.loadedLevelName == "cartMenu")
		{
			if(menuImg)menuImg.SetActive(false);
		}
	}

 	/// <summary>
 	/// Opens popupImgLink only when the popup exists, is active and the release point lies inside
 	/// its screen rectangle.
 	/// </summary>
 	void MovementControl(Vector2 position)
 	{
		if(menuImg && menuImg.guiTexture &&menuImg.activeInHierarchy)
		{
			if(menuImg.guiTexture.GetScreenRect().Contains(position)) 
			{
				Analytics.gua.sendEventHit("pages", "popupadclick", null, -1);
				Application.OpenURL(popupImgLink);
					
			}
		} 
 	}
	/// <summary>
	/// Last fallback: reads the allcomman TextAsset from Resources and parses it like
	/// loadBackupUrl, so the promo ignores the st flag here too. It returns without yielding, and
	/// its caller runs the shared setup afterward.
	/// </summary>
	void forlocalXML()
	{
		
		TextAsset localxml = (TextAsset)Resources.Load ("allcomman");
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		xmlDoc.LoadXml(localxml.text);
		
		Debug.Log("rovantmm game xml taken from local..");
		
		//Menu Ad Configs
		XmlNode formenuadnode = xmlDoc.SelectNodes ("gameconfigs/mpad") [0];
		if (formenuadnode.Attributes.GetNamedItem ("need").Value == "true")
		{
			if(ImageLoader.mee.isPortraitGame)menuAdImgPath = formenuadnode.Attributes.GetNamedItem("img1").Value;
			else menuAdImgPath = formenuadnode.Attributes.GetNamedItem("img2").Value;
			needMenuAd =true;
			menuAdClickLink = formenuadnode.Attributes.GetNamedItem ("linkto").Value;
			print ("menu link to " + menuAdClickLink);
		}
		
		
		// Chart && admob Configs.
		XmlNode menu_chart_admob=xmlDoc.SelectNodes("gameconfigs/g"+gameXML_ID)[0];
		string[] tempmenu_chart_admob=(menu_chart_admob.Attributes.GetNamedItem("st").Value).Split ('_');
		if(needMenuAd && tempmenu_chart_admob[0]!=null)
		{
			ImageLoader.mee.loadImageForMenuAd(tempmenu_chart_admob[0],menuAdImgPath);	
		}
		
		if(tempmenu_chart_admob[1]!=null)
		{
			checkpages(tempmenu_chart_admob[1],ACTION_Chart);	  
		}
		if(tempmenu_chart_admob[2]!=null)
		{
			checkpages(tempmenu_chart_admob[2],ACTION_Admob);	  
		} 
		
		
		//moregames Configs
		XmlNode nodemoregameslinks;
		if(ImageLoader.mee.isPortraitGame)nodemoregameslinks= xmlDoc.SelectNodes ("gameconfigs/mg1") [0];
		else nodemoregameslinks= xmlDoc.SelectNodes ("gameconfigs/mg2") [0];
		
		moregameLinkNormal = nodemoregameslinks.Attributes.GetNamedItem ("linkto").Value;
		moregamelinkExit = nodemoregameslinks.Attributes.GetNamedItem ("exitlinkto").Value;
		
		
		
		//popup Configs
		XmlNode nodepopuplinks= xmlDoc.SelectNodes ("gameconfigs/promo") [0];
		if (nodepopuplinks.Attributes.GetNamedItem ("need").Value == "true")
		{
			StartCoroutine(LoadPopup(nodepopuplinks.Attributes.GetNamedItem ("popupimg").Value));
			popupImgLink = nodepopuplinks.Attributes.GetNamedItem ("linkto").Value; 			
		}

		WebViewTest.mee.InitWebViewWithLinksMirono();  
	}


	/// <summary>
	/// Each share method passes msg to the matching static method of the Android class.
	/// </summary>
	public void shareWhatsapp(string msg)
	{
		AndroidJavaClass	jclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
		jclass.CallStatic("shareWhatsapp",msg);
	}
	public void shareTwitter(string msg)
	{
		AndroidJavaClass	jclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
		jclass.CallStatic("shareTwitter",msg);
	}


	public void shareFBMessenger(string msg)
	{
		AndroidJavaClass	jclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
		jclass.CallStatic("shareFBMessenger",msg);
	}


	/// <summary>
	/// Reports the install once, with gamePackageID in the query; the result is only logged and
	/// there is no retry.
	/// </summary>
	IEnumerator installstore()
	{
		WWW www = new WWW("http://installs.example/gamedownload/installcount.php?gamesid="+gamePackageID);  
		yield return www;
		if (www.error == null)
		{
			print("rovantm stored install to server..");
		}
		else 
		{
			
			print("Error at install to server.."+www.error); 
		}
	}

}
