/*
 * Coordinates a real-time multiplayer race through GPGMultiplayer. Start sets the mee singleton
 * and subscribes to peer, room and message events. On room connect, character names, a level
 * number and a required player count travel as "oppchar_" text, and once enough names arrive the
 * game scene loads. A ready byte gates the countdown and single bytes drive opponents' moves.
 * "sync_", "flag_", "end_" and "rank_" text carry positions, country codes, final positions and
 * ranks, which place racers on podium markers. gotoGameMode and the restart methods reset the
 * per-match dictionaries between races.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MironoMultiManager : MonoBehaviour {

	public enum GameState
	{
		SettingUp = 0,
		Playing = 1,
		Finished = 2,
		SetupFailed = 3,
		Aborted = 4,
		InRankingPage = 5,
	}

	public static MironoMultiManager mee;

	/// <summary>
	/// Snapshot of requiredPlayerstoStart taken in Start. gotoGameMode restores it because incoming
	/// oppchar_ messages can overwrite the static value.
	/// </summary>
	int storedRequiredPlayersNo=0;

	/// <summary>
	/// This is static, so it outlives any single instance. gotoInGame sets Playing, FinishRace and
	/// checkIsGameEnd set Finished, UpdateMyRank sets InRankingPage, and gotoGameMode returns it to
	/// SettingUp.
	/// </summary>
	public static GameState MyGameState = GameState.SettingUp;

	public static bool isSinglePlayer=false;
	
	public static int requiredPlayerstoStart = 4;

	public static string currentThemename = "1";

	public static bool fromInvitation = false;

	public static string myGPlayID = string.Empty;

	public static bool isInRankingPage = false;

	/// <summary>
	/// getMyParticipant returns this for any id not in the room. onConnectedToRoomEvent fills it
	/// with the local player's name and avatar, and UpdateMyRank reads the local rank from allRanks
	/// under this name.
	/// </summary>
	public static GPGMultiplayerParticipant currentTempPlayer = new GPGMultiplayerParticipant();

	public static string bikeToLoad= string.Empty;




	private int mFinishRank;
	
	/// <summary>
	/// Holds the participants that sent the ready byte. Only the count matters, and every value
	/// written is true.
	/// </summary>
	public Dictionary<string,bool> readyStatusDict = new Dictionary<string, bool>();

	/// <summary>
	/// Maps participant ids to racer components, local player included. A participant must be in it
	/// before sync_, flag_, end_ or input messages can affect it.
	/// </summary>
	public Dictionary<string,BasePlayerForMulti> allPlayersDict = new Dictionary<string, BasePlayerForMulti>();
	 
	public Dictionary<string,string> allPlayersCharNamesDict = new Dictionary<string, string>();

	/// <summary>
	/// Final positions parsed from end_ text. Only the z component is used for ranking.
	/// </summary>
	Dictionary<string,Vector3> mRacerScore=new Dictionary<string, Vector3>();
	
	/// <summary>
	/// Each participant's finish is counted at most once, and the size of this set decides when all
	/// racers are done.
	/// </summary>
	HashSet<string> mGotFinalScore=new HashSet<string>();

	public Dictionary<string,int> allRanks = new Dictionary<string, int>();

	private string msgStr=string.Empty;

	private byte[] messageBytes = System.Text.Encoding.UTF8.GetBytes ("Balagame");
	
	private byte[] rejoinpacket = new byte[1];

	string[] tempsstrr;
	
	int tempcounter=0;

	int levelNoMulti=0;

	public bool gameReady = false;

	
	public Vector2 flagDimensions=new Vector2(56,42);
	public Vector2 offset=new Vector2(10,10);
	
	public CountryDetection countryDetection;
	
	public static  string Country1;
	public static string Country2;

	/// <summary>
	/// FindCountries sets this so that OnGUI copies country data only once.
	/// </summary>
	bool once;

	GPGPlayerInfo gpInfo;
	
	void Start(){	

		storedRequiredPlayersNo=requiredPlayerstoStart;
		
		// -1 is SleepTimeout.NeverSleep, which keeps the screen on while this manager exists.
		Screen.sleepTimeout = -1;

		mee = this;

		// These are static events, so every room callback is routed to this instance's handlers.
		GPGMultiplayerManager.onPeerConnectedEvent += onPeerConnectedEvent;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onConnectedToRoomEvent += onConnectedToRoomEvent;

		Debug.Log("MironoMultiManager  dallelix "); 
   	
   	 countryDetection=GameObject.Find("CountryDetection").GetComponent<CountryDetection>();
   	 // Locate runs as a coroutine, and OnGUI polls countryDetection.done to learn when it has
   	 // finished.
   	 StartCoroutine(countryDetection.Locate());
   	 
	}

	void Update(){
	
	}

	/// <summary>
	/// While Playing, input bytes go to controllOpponents first. The payload is then decoded as
	/// UTF-8 and tested against prefixes in order, and only the first matching branch runs. A text
	/// that contains "oppchar_" is never checked for any later prefix.
	/// </summary>
	private void onRealTimeMessageReceivedEvent(string senderParticipantId, byte[] message) {

			if(MyGameState==GameState.Playing)
			{
				controllOpponents(senderParticipantId,message);
			}

		msgStr=string.Format(System.Text.Encoding.UTF8.GetString ( message));

		print("jalteria got MSG="+msgStr);

		if(msgStr.Contains("oppchar_")) //CHARACTERNAME CAME
		{
			print("jalteria got character 2 ="+msgStr);
			print("hi jalteria how 2 : "+MyGameState);

			// Example: "oppchar_Rider_2_4" splits into [oppchar, Rider, 2, 4], meaning name Rider,
			// level 2 and four required players. A message with only a name leaves the level and
			// count untouched.
			string[] parts = msgStr.Split('_');
			
			Debug.Log("balatm got oppchar ="+parts[1]);

			int receivedPlayersNo;
			// A missing, non-numeric or non-positive count is ignored, so requiredPlayerstoStart
			// stays above zero.
			if(parts.Length>3 && int.TryParse(parts[3], out receivedPlayersNo) && receivedPlayersNo > 0)
			{
				print("dallelix temp "+parts[3]);
				requiredPlayerstoStart = receivedPlayersNo;
			} 

			print("hi jalteria how 1 : "+MyGameState);

			if(MyGameState!=GameState.Playing)
			{
				// Names of two characters or fewer are not stored. Once Playing, no names are
				// recorded at all.
				if(parts[1].Length > 2)
				{
					
				    addCharNames(senderParticipantId,parts[1]);
				    
				    print("jalteria test is 1");
				}

				
			}
				
			
			int receivedLevelNo;
			if(parts.Length>2 && int.TryParse(parts[2], out receivedLevelNo))
			{
				levelNoMulti = receivedLevelNo;
				// currentThemename keeps the raw text, such as "2", while levelNoMulti holds the
				// parsed number.
				currentThemename = parts[2];

				print("mirono you levelNoMulti is : "+levelNoMulti+"  currentThemename : "+currentThemename);
				
				Debug.Log("balatm gotLevelNo = "+parts[2]+levelNoMulti);
			}	
		} else if(msgStr.Contains("gametheme_")) //LEVELNO CAME
		{

		}else if(message[0]==90 && !gameReady) //R CAME
		{

			Debug.Log("balatm got R");

			// Assigning by key means repeated ready bytes from one sender count once.
			readyStatusDict[senderParticipantId] = true;

			if(checkIsAllReady ())
			{
				gameReady = true;

				PopupManager.mee.hideAllPopups();

				Debug.Log("balatm wow all are ready in MiroNoManager..");

				PopupManager.mee.run123AnimNowFun();
			}

		} else if(message[0]==74) //j CAME
		{
			print("balatmfi got J asking..");

			readyStatusDict = new Dictionary<string, bool>();
			
			allPlayersDict = new Dictionary<string, BasePlayerForMulti>();


		}


		else if(msgStr.Contains("sync_")  && gameReady) //sync CAME
		{

			// Example: "sync_P_5" moves the sender's racer to the parsed P and sets currentIndex
			// to 5. Messages with fewer than three parts, an unknown sender or a non-numeric index
			// are dropped before anything changes.
			string[] parts = msgStr.Split('_');

			int receivedIndex;
			if(parts.Length < 3 || !allPlayersDict.ContainsKey(senderParticipantId) || !int.TryParse(parts[2], out receivedIndex))
			{
				return;
			}
			
			allPlayersDict[senderParticipantId].transform.position= MironoUtils.getVector3(parts[1]);
			allPlayersDict[senderParticipantId].currentIndex = receivedIndex;

			Debug.Log("balatm got sync opponent.currentIndex="+allPlayersDict[senderParticipantId].currentIndex);

		}
		else if(msgStr.Contains("flag_"))
		{
			// parts[1] is the country code, and senders not in allPlayersDict are ignored.
			string[] parts = msgStr.Split('_');
			if(allPlayersDict.ContainsKey(senderParticipantId))
			{
				allPlayersDict[senderParticipantId].loadMyFlag(parts[1]);
			}
		}

		else if(msgStr.Contains("end_") && MyGameState!=GameState.InRankingPage)
		{
			
			// Each end_ received before the ranking page stops all racers and echoes the local
			// position as end_. Peers that already stored it skip the echo through mGotFinalScore.
			gameReady = false;
			
			string[] parts = msgStr.Split('_');

			foreach(string key in allPlayersDict.Keys)
			{
				allPlayersDict[key].StopRun = true;
				allPlayersDict[key].finishGameNew();

			}

			// The local participant must already be in allPlayersDict, or this lookup throws.
			mee.tellToAll("end_"+allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString());

			// Both the sender's score and the local player's own position are recorded here.
			// checkIsGameEnd ignores an id it has already stored.
			if(!mGotFinalScore.Contains(senderParticipantId))
			{
				parts = msgStr.Split('_');

				checkIsGameEnd(senderParticipantId,parts[1]);

				if(GPGMultiplayer.getCurrentPlayerParticipantId() != null)
				{
					checkIsGameEnd(GPGMultiplayer.getCurrentPlayerParticipantId(),allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString());
				}

			}
		} 
		else if(msgStr.Contains("rank_"))
		{
			string[] parts = msgStr.Split('_');
			
			
			print("balatme received final rank="+parts[1]+" for="+getMyParticipant(senderParticipantId).displayName);

			int myRank;
			// A rank is 1-based. Values outside 1..rankspos.Length are rejected so that
			// rankspos[myRank-1] stays in range; for example, rank 2 places the sender at
			// rankspos[1], one unit up.
			if(!int.TryParse(parts[1], out myRank) || myRank < 1 || myRank > SmoothFollowCs.mee.rankspos.Length)
			{
				return;
			}
			
			// Ranks are keyed by display name, and an unknown id falls back to currentTempPlayer's
			// name.
			allRanks[getMyParticipant(senderParticipantId).displayName]=myRank;


			foreach(string key in allPlayersDict.Keys)
			{
				if(key == senderParticipantId)
				{
					allPlayersDict[key].transform.position = ((SmoothFollowCs.mee.rankspos[myRank-1]).transform.position) + (new Vector3(0,1,0));
					allPlayersDict[key].myplayer.transform.position = ((SmoothFollowCs.mee.rankspos[myRank-1]).transform.position) + (new Vector3(0,1,0));
				}
			}
			
		}
	}

	/// <summary>
	/// Stores one final score per participant and then recomputes the local rank. The first call
	/// while Playing also sets Finished, stops and idles every racer, and ranks again.
	/// </summary>
	public void checkIsGameEnd(string senderParticipantId,string scorefinal)
	{
		if(!mGotFinalScore.Contains(senderParticipantId))
		{
			
			mRacerScore[senderParticipantId]=MironoUtils.getVector3(scorefinal);
			
			Debug.Log(getMyParticipant(senderParticipantId).displayName+"balatm stored final score from="+mRacerScore[senderParticipantId].x);
			
			
			mGotFinalScore.Add(senderParticipantId);
			
			print(mGotFinalScore.Count+" balatm check countt...");


			UpdateMyRank();

			if(MyGameState==GameState.Playing)
			{
			MyGameState = GameState.Finished;
			
			
			foreach(string key in allPlayersDict.Keys)
			{
				allPlayersDict[key].StopRun = true;
				allPlayersDict[key].finishGameNew();
				
			}
			

			UpdateMyRank();
			
			}
			
		}
		else
		{
			// A repeat finish from the same participant only logs a warning, showing the stored
			// score.
			Debug.LogWarning("balatm Received duplicate finish notification for "+senderParticipantId+mRacerScore[senderParticipantId]);
		}
	}
	
	/// <summary>
	/// Returns true once at least requiredPlayerstoStart ids are stored; the loop only logs names.
	/// For example, with 4 required and 3 entries, the result is false.
	/// </summary>
	public bool checkIsAllReady(){
		
		bool isAllReady = true;
		
			print("balatm checkIsAllReady= "+readyStatusDict.Count+" requiredplayers"+ requiredPlayerstoStart);
			if(readyStatusDict.Count < requiredPlayerstoStart)
			{
				isAllReady = false;
				
			}

		foreach(string participantKey in readyStatusDict.Keys)
		{
			print("balatm checkIsAllReady Yes is"+getMyParticipant(participantKey).displayName);
		}
		
		return isAllReady;
	}
	
	/// <summary>
	/// Records or replaces a character name. When the count then meets the requirement, it hides
	/// the waiting popups, loads the game scene and returns true. The oppchar_ path calls it only
	/// outside Playing, and gotoInGame sets Playing, so a completed set loads the scene once from
	/// that path.
	/// </summary>
	public bool addCharNames(string participantId,string charName){

		allPlayersCharNamesDict[participantId]=charName;
		
		Debug.Log("balatm addCharName s "+charName);

		if(checkIsAllCharNamesAreReady ())
		{
			print("balatm got all characters="+charName);

			
			PopupManager.mee.waitingPop.SetActive(false);
			PopupManager.mee.waitingPopClose.SetActive(false);


			gotoInGame();

			print("this is syncing players Now 2");
		
			return true;
		}
		
		
		return false;
	}
	
	
	/// <summary>
	/// The result depends only on the number of entries compared with requiredPlayerstoStart. The
	/// nested loops just log names for entries longer than three characters.
	/// </summary>
	bool checkIsAllCharNamesAreReady()
	{
		bool isAllReady = true;
		
		if(allPlayersCharNamesDict.Count<requiredPlayerstoStart)
		{
			isAllReady = false;
		}

		foreach(string participant in allPlayersCharNamesDict.Keys){
			
			if(allPlayersCharNamesDict[participant]!=null && allPlayersCharNamesDict[participant].Length > 3)
			{

				foreach (GPGMultiplayerParticipant p in GPGMultiplayer.getParticipants ()) {
					
					if (p.participantId == participant)
					{

						Debug.Log("balatm MYNAME="+p.displayName+" myChar="+allPlayersCharNamesDict[participant]);
						print ("balatm MYNAME="+p.displayName+" myChar="+allPlayersCharNamesDict[participant]);
						
					}
					
				}

			}
		
		}

		
		Debug.Log("balatm checkIsAllCharNamesAreReady="+isAllReady+" gotnamesNo="+allPlayersCharNamesDict.Count+" roomNo="+GPGMultiplayer.getParticipants().Count);
		
		return isAllReady;
	}
	
	
	/// <summary>
	/// Searches the room's participants one by one. An id not found returns the shared
	/// currentTempPlayer instead of null, so displayName can always be read.
	/// </summary>
	public static GPGMultiplayerParticipant getMyParticipant(string participantId)
	{
		foreach (GPGMultiplayerParticipant p in GPGMultiplayer.getParticipants ()) {

			if (p.participantId == participantId) {
				return p;
			} 
		}
		return currentTempPlayer;
	}
	
	/// <summary>
	/// Returns the z of the stored final position, or 0 when there is no score yet, so unfinished
	/// racers rank as if at zero.
	/// </summary>
	public float GetRacerPosDistance(string participantId){
		if(mRacerScore.ContainsKey(participantId))
		{
			return mRacerScore[participantId].z;
		}
		else
			return 0;
	}


	
	private void controllOpponents(string sender,byte[] message)
	{
		
		// First bytes 49, 50, 51 and 52 map to LeftTurn, RightTurn, Jump and Roll, and other bytes
		// do nothing. The sender must be in allPlayersDict, because the indexer throws on a
		// missing key; the Unity bool test only skips a destroyed racer.
		if(message[0]==49)
		{
		   	if(allPlayersDict[sender]){
				allPlayersDict[sender].LeftTurn();
			}

			
		}else if(message[0]==50)
		{

			if(allPlayersDict[sender]){
				allPlayersDict[sender].RightTurn();
			}
			
		}else if(message[0]==51)
		{
			if(allPlayersDict[sender]){
				allPlayersDict[sender].Jump();
			}
			
		}else if(message[0]==52)
		{
			if(allPlayersDict[sender]){
				allPlayersDict[sender].Roll();
			}
			
		}
		
	}




	//sync rankwindow start
	public void FinishRace(){

		// The local score is stored before UpdateMyRank so it counts toward the finished total.
		// Broadcasting end_ with the position then lets peers record it through checkIsGameEnd.
		mGotFinalScore.Add(GPGMultiplayer.getCurrentPlayerParticipantId());
		mRacerScore[GPGMultiplayer.getCurrentPlayerParticipantId()]=MironoUtils.getVector3 (allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString());
		
		MyGameState = GameState.Finished;

		UpdateMyRank();
		
		mee.tellToAll("end_"+allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString());
		
		print("balatmn final score sentToAll=" + allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString());
		
		foreach(string key in allPlayersDict.Keys)
		{
			
			allPlayersDict[key].StopRun = true;
		}
		
	}
	
	
	
	
	/// <summary>
	/// The local rank is 1 plus the number of stored scores whose z beats the local z. For example,
	/// local 300 against 450 and 280 gives rank 2, and ties do not lower the rank. Once the
	/// finished count reaches the threshold, it switches to the ranking page, broadcasts rank_,
	/// places the local racer on its podium marker and schedules the results.
	/// </summary>
	public void UpdateMyRank(){
		
		int PlayersNo = 0;
		
		
		print("jalteria status Room::"+GPGMultiplayer.getRoom().statusString+string.Empty);
		foreach (GPGMultiplayerParticipant p in GPGMultiplayer.getParticipants ()) {
			
			if(p.isConnectedToRoom)
			{
				print("jalteria status Player connected..::"+p.displayName);
				PlayersNo++;
			}
			else
			{
				print("jalteria status Player NOT connected..::"+p.displayName);
			}
			
			
		}
		// One is added on top of the connected participants, so the threshold is that count plus
		// one.
		PlayersNo++;
		
		if(mGotFinalScore.Count<PlayersNo){
			
			mFinishRank=0;
		}
		
		
		
		float myScore = GetRacerPosDistance(GPGMultiplayer.getCurrentPlayerParticipantId());
		
		int myMaxScoreRank=1;
		
		foreach(string key in mRacerScore.Keys)
		{
			if(GetRacerPosDistance(key)>myScore)
			{
				Debug.Log("balatm my rank going down="+GetRacerPosDistance(key));


				myMaxScoreRank++;
			}
		}
		
		mFinishRank = myMaxScoreRank;

		print(getMyParticipant(GPGMultiplayer.getCurrentPlayerParticipantId()).displayName+" ....balatm checking all ranks="+mGotFinalScore.Count+" >="+PlayersNo);
		
		// The InRankingPage check makes this block run once per match, even though every later
		// end_ calls UpdateMyRank again.
		if(mGotFinalScore.Count>=PlayersNo && MyGameState!=GameState.InRankingPage){

			MyGameState=GameState.InRankingPage;

			print("balatm mGotFinalScore for all sendngtoall my rank="+mFinishRank);
			
			tellToAll("rank_"+mFinishRank);

			print("balatm "+getMyParticipant(GPGMultiplayer.getCurrentPlayerParticipantId()).displayName+" mGotFinalScore senttoall my rank="+mFinishRank);

			allRanks[getMyParticipant(GPGMultiplayer.getCurrentPlayerParticipantId()).displayName]=mFinishRank;

			// mFinishRank is at least 1, so the rankspos index stays valid only while the number
			// of players does not exceed rankspos.Length.
			LoopTrackCs.playerObj.GetComponent<PlyerMStright>().transform.position = ((SmoothFollowCs.mee.rankspos[mFinishRank-1]).transform.position) + (new Vector3(0,1,0));
			
			LoopTrackCs.playerObj.GetComponent<PlyerMStright>().myplayer.transform.position = ((SmoothFollowCs.mee.rankspos[mFinishRank-1]).transform.position) + (new Vector3(0,1,0));

			print("balatm gotallmGotFinalScore senttoall my rank="+mFinishRank);

			print("balatm your rank for celebrations..."+allRanks[currentTempPlayer.displayName]);

			
			// First place shows the end particle and adjusts the MultiWins and MultiLoses counters
			// in PlayerPrefs; any other rank hides the particle.
			if(allRanks[currentTempPlayer.displayName]==1)
			{
				SmoothFollowCs.mee.endParticle.SetActive(true);
				
				PlayerPrefs.SetInt(GameEnums.MultiWins,PlayerPrefs.GetInt(GameEnums.MultiWins)+1);
				PlayerPrefs.SetInt(GameEnums.MultiLoses,PlayerPrefs.GetInt(GameEnums.MultiLoses)-1);
				
			}
			else
			{
				SmoothFollowCs.mee.endParticle.SetActive(false);
			}
			
			
			
			// Called by name, so renaming showAddInMulti breaks this silently. It opens the
			// level-complete page and the rematch popup two seconds later.
			Invoke ("showAddInMulti", 2);
			
		}
	}
	
	void showAddInMulti(){
		gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page);
		PopupManager.mee.showRematch();
	}





	
	//sync rankwindow end
	
	public  void tellToAll(string message){
		// Every text message is sent UTF-8 encoded and reliably to all participants, and the
		// receiver decodes it the same way.
		messageBytes = System.Text.Encoding.UTF8.GetBytes (message);
		
		GPGMultiplayer.sendReliableRealtimeMessageToAll(messageBytes);
	}

	private void onPeerConnectedEvent(string participantId) {
		
		// In quickrace, level 3 is forced before the name is resent.
		if(MultiSetup.myWorkIs=="quickrace")
		{
			levelNoMulti = 3;
			currentThemename = levelNoMulti.ToString();
		}


		string ownstringId = GPGMultiplayer.getCurrentPlayerParticipantId();


		// The local name is resent only once it is known, so a newly joined peer can count it.
		// Invited players send just the name, while others also send the level and player count
		// for the joiner to adopt.
		if(ownstringId!=null && allPlayersCharNamesDict.ContainsKey(ownstringId))
		{
			if(fromInvitation)
			{
				tellToAll("oppchar_"+allPlayersCharNamesDict[ownstringId]);

				print("jalteria have given replay 1");
			}
			else
			{

				print("balafinal creatorId"+GPGMultiplayer.getRoom().creatorId+"=="+GPGMultiplayer.getCurrentPlayerParticipantId());

				tellToAll("oppchar_"+allPlayersCharNamesDict[ownstringId]+"_"+levelNoMulti+"_"+requiredPlayerstoStart);

				print("jalteria have given replay 2");
			}

			Debug.Log("balatm toldmycharName "+allPlayersCharNamesDict[ownstringId]+" onPeerConnectedEvent: " +participantId+ " currentPlayersno="+GPGMultiplayer.getParticipants().Count);
		}
		
		
	}


	
	/// <summary>
	/// Runs when the room is joined, with the UI steps only while the character selection screen
	/// exists. A player who was not invited registers their character and picks the level: 3 in
	/// quickrace, otherwise random. They then broadcast it, sending bikeToLoad while the local
	/// entry uses charSelected.
	/// </summary>
	void onConnectedToRoomEvent() {

				if(characterSelectioNEW.mee)
				{
					characterSelectioNEW.mee.playOrBuy.SetActive(true);
					
					PopupManager.mee.joiningRoom.SetActive(false);
					
					if(!fromInvitation)
					{
						addCharNames(GPGMultiplayer.getCurrentPlayerParticipantId(),characterSelectioNEW.charSelected);
					}

					print("jalteria test is 2");
					
					
					
					if(fromInvitation)
					{
						PopupManager.mee.blurBoard.SetActive(false);
						
						
					}
					else
					{
						
						print("balafinal creatorId"+GPGMultiplayer.getRoom().creatorId+"=="+GPGMultiplayer.getCurrentPlayerParticipantId());
						
						if(MultiSetup.myWorkIs!="quickrace")
						{
							// The int overload of Random.Range excludes its maximum, so the level
							// is 1 to 4.
							levelNoMulti = UnityEngine.Random.Range(1, 5);
							currentThemename = levelNoMulti.ToString();
							
							print(requiredPlayerstoStart+"balatm you must be sender111 lvlNo="+currentThemename);
							
							print("jalteria test is 3");
							
							tellToAll("oppchar_"+bikeToLoad+"_"+levelNoMulti+"_"+requiredPlayerstoStart);

							print("jalteria have given replay 3");
							
						}
						else
						{
							levelNoMulti = 3;
							currentThemename = levelNoMulti.ToString();
							
							print(requiredPlayerstoStart+"balatm you must be sender222 lvlNo="+currentThemename);
							
							print("jalteria test is 5");
							
							tellToAll("oppchar_"+bikeToLoad);

							print("jalteria have given replay 4");
							
						}
					}
					
				}
		
		// Filled only at this point, so getMyParticipant fallbacks before this call carry the
		// previous values.
		currentTempPlayer.displayName=PlayGameServices.getLocalPlayerInfo().name;
		currentTempPlayer.iconImageUrl=PlayGameServices.getLocalPlayerInfo().avatarUrl;


		myGPlayID = GPGMultiplayer.getCurrentPlayerParticipantId();

		Debug.Log("balamulti onConnectedToRoomEvent");
	}


	/// <summary>
	/// Returns to scene 9 for a new match. It leaves the room, recreates every per-match
	/// collection, resets the level to 0 and restores requiredPlayerstoStart from the Start
	/// snapshot. The scene loads asynchronously, so these resets complete within this call.
	/// </summary>
	public void gotoGameMode()
	{
		gameReady = false;
		fromInvitation = false;
		
		MyGameState = GameState.SettingUp;
		Application.LoadLevelAsync(9);
		
		PopupManager.mee.showLoadingAnim();
	
		if(GPGMultiplayer.getRoom() != null)
		{
			GPGMultiplayer.leaveRoom();
		}
		
		
		readyStatusDict = new Dictionary<string, bool>();
		
		allPlayersCharNamesDict = new Dictionary<string, string>();
		
		mGotFinalScore = new HashSet<string>();
		
		mRacerScore = new Dictionary<string, Vector3>();
		
		allRanks = new Dictionary<string, int>();
		
		allPlayersDict = new Dictionary<string, BasePlayerForMulti>();
		
		
		levelNoMulti=0;
		
		
		currentThemename = levelNoMulti.ToString();
		
		
		GPGSMultiplayerEventListener.alreadyCheckingInvitation = false;
		
		requiredPlayerstoStart=storedRequiredPlayersNo;
		
		
		
		MyGameState = GameState.SettingUp;

		print("hi jalteria how");




	}

	/// <summary>
	/// Playing is set before scene 3 loads, so input bytes start driving opponents and new
	/// character names are ignored.
	/// </summary>
	public void gotoInGame()
	{
		isInRankingPage = false;
		
		MenuPage.isSinglePlayer = false;
		
		MyGameState = GameState.Playing;
		Application.LoadLevelAsync(3);
		
		PopupManager.mee.showLoadingAnim();
		
		PopupManager.mee.hideAllPopups();

		PopupManager.mee.synicingplayerPop.SetActive(true);
		PopupManager.mee.blurBoard.SetActive(true);

		print("this is syncing players 3");
		print("balatmfi gotoInGa");

	}
	/// <summary>
	/// The loading animation started here is ended by allPagesStart.
	/// </summary>
	public void gotoCharSel()
	{
		Application.LoadLevelAsync(5);
		
		PopupManager.mee.showLoadingAnim();
		
		
	}
	public void allPagesStart(){
		
		PopupManager.mee.endLoadingAnim();
		
	}
	
	/// <summary>
	/// Rematch in the same room. It clears ready, rank and score state and keeps character names,
	/// loads the game scene, then sends byte 74 so peers clear their ready and racer maps.
	/// </summary>
	void restartSameMatchClick(){
		
		isInRankingPage = false;

		readyStatusDict = new Dictionary<string, bool>();
		
		allRanks = new Dictionary<string, int>();
		
		mGotFinalScore = new HashSet<string>();
		
		mRacerScore = new Dictionary<string, Vector3>();

		allPlayersDict = new Dictionary<string, BasePlayerForMulti>();
		
		gotoInGame ();

		print("this is syncing players Now 1");

		rejoinpacket[0]=(74);
		GPGMultiplayer.sendReliableRealtimeMessageToAll(rejoinpacket);

		PopupManager.mee.synicingplayerPop.SetActive(true);

		PopupManager.mee.blurBoard.SetActive(true);

		print("this is syncing players 2");

	}

	/// <summary>
	/// Resets ranks, scores and racers like restartSameMatchClick. It leaves readyStatusDict, the
	/// game state and the scene as they are, and sends nothing.
	/// </summary>
	void restartSameMatchClick2()
	{
	
		isInRankingPage = false;
		
		allRanks = new Dictionary<string, int>();
		
		mGotFinalScore = new HashSet<string>();
		
		mRacerScore = new Dictionary<string, Vector3>();

		allPlayersDict = new Dictionary<string, BasePlayerForMulti>();

	}


	void OnGUI()
	{


		// OnGUI can run several times per frame. The once flag limits the country copy to the
		// first call after detection completes, even if allPlayersDict is still empty then.
		if(!once)
		{
			if(countryDetection && countryDetection.done)
			{
				
				PlyerMStright.countryCODE=countryDetection.countryCode;
				
				FindCountries();
			}
	
		}

	}



	/// <summary>
	/// The local participant's code goes to Country1. Every other racer writes Country2, so with
	/// several opponents the last one enumerated wins.
	/// </summary>
	void FindCountries()
	{
		print("Btmm ____________________");
		foreach(string str in allPlayersDict.Keys)
		{

			if(str == GPGMultiplayer.getCurrentPlayerParticipantId())
			{
				Country1=allPlayersDict[str].MyCCode;
				print ("Btmm _its mee"+allPlayersDict[str].myFlag);
			}
			else
			{
				print ("Btmm _its My Enemy.."+allPlayersDict[str].myFlag);
				Country2=allPlayersDict[str].MyCCode;
			}
		}
		
		
		once = true;
	}

}

/// <summary>
/// fromJavaCall stores its argument in the static MyMailID and logs it.
/// </summary>
public class MironoTest1 : MonoBehaviour
{
	public static string MyMailID = string.Empty ;
	public void fromJavaCall(string str)		
	{
		MyMailID = str;
		
		print("balatm got from JAVA MironoTest1"+MyMailID);
		
		
	}
}
