/*
 * Runs an endless track by leapfrogging two track segments along z as the player advances,
 * switching which theme child is active on each one, and also drives a minimap and a first-run
 * help animation. Start spawns the local player, plus one opponent per participant in multiplayer.
 * It sizes the GUI textures through buttoncalculations and activates the first themes. Update then
 * compares the player's z with each segment and moves whichever is behind ahead. The next theme
 * comes from a bounded random pick in single player, or from a fixed sequence chosen by the shared
 * theme name in multiplayer. Power-up placement is gated by a flag that a coroutine re-arms, and
 * the help textures chain through iTween onComplete callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoopTrackCs : MonoBehaviour
{
	public int characterSpeed = 70;

	public Transform Player;

	/// <summary>
	/// Set in Awake to the running instance, so the newest LoopTrackCs to wake is the one other
	/// scripts reach through this static.
	/// </summary>
	public static LoopTrackCs looptrackCs;

	public ParticleEmitter waterDrops;

	/// <summary>
	/// Subtracted from the player's z to form PlayerXpos. In placePowerUp it is not cancelled, so
	/// the player must be 300 units past a power-up's z before it is moved.
	/// </summary>
	private float limitToCreatTrack = 300f;

	/// <summary>
	/// Z gap between the two segments after a move: a segment at z = 0 makes the other one land at
	/// z = 434.
	/// </summary>
	private float segmentLength = 434f;

	private float boosterplacedpos;

	public GameObject Galmenix;

	public Transform playerPos2;

	public Transform playerStartPos;

	public static GameObject playerObj;

	public static Transform Aj;

	public GUITexture help1;

	public GUITexture help2;

	public GUITexture help3;

	/// <summary>
	/// Minimap scale: a marker's viewport y is distance travelled divided by this value, set to 840
	/// in Start.
	/// </summary>
	public static int destination;

	public GUITexture miniMapBorder;

	public GUITexture miniMapPlayer;

	public Light directionLight;

	public static Transform MyHeroTransform;

	private bool powerUpReady = true;

	private int h1Count;

	/// <summary>
	/// Together with segment0Due, makes Update move TrackGroup2[tnum1] and then TrackGroup2[tnum0]
	/// in strict turns.
	/// </summary>
	private bool segment1Moved;

	private bool segment0Due;

	private bool bool3;

	private bool track3Bool;

	private bool track4Bool;

	/// <summary>
	/// track2.themes is refreshed when TrackGroup2[tnum1] moves ahead, and track1.themes when
	/// TrackGroup2[tnum0] does.
	/// </summary>
	public LoopTrackCs.Tracks track1;

	public LoopTrackCs.Tracks track2;

	/// <summary>
	/// Private and never reassigned in this class, so tnum0 = 0 and tnum1 = 1 keep the two segments
	/// in fixed roles.
	/// </summary>
	private int tnum0;

	private int tnum1 = 1;

	private int buildDistance = 100;

	private float Speed = 0.5f;

	public GameObject[] TrackGroup2 = new GameObject[2];

	public GameObject[] ObstacleSet;

	/// <summary>
	/// Overwritten in Start with the lateral x values 10, 0 and -10. ResetObstacles indexes it with
	/// RandomPlace in 0..2.
	/// </summary>
	public int[] coinPos;

	public GameObject[] coinSet;

	public GameObject booster;

	public GameObject[] powerUps;

	public GameObject Key;

	private int RandomPlace;

	public string ChartoLoad = string.Empty;

	private List<int> usedValues = new List<int>();

	private int RandomTrackChangeCount;

	private int TempIncNumb;

	private int TempIncNumb2;

	public float PlayerXpos;

	/// <summary>
	/// Exclusive upper bound of the single-player theme pick. Starting at 3 limits early picks to
	/// 0..2, and Update widens it after z 4000.
	/// </summary>
	private int MaxRandomRange = 3;

	private int lastTheme = 12;

	private int randomTheme;

	private int MinRandomRange;

	private int totalTracks = 13;

	/// <summary>
	/// Position in the multiplayer theme sequence. Update wraps it to 0 once it reaches 8, the
	/// length of each sequence.
	/// </summary>
	private int themeSequenceIndex;

	private int[] themeSequence0 = new int[]
	{
		5,
		4,
		5,
		6,
		3,
		1,
		0,
		2
	};

	/// <summary>
	/// Update selects themeSequence1 to themeSequence5 by currentThemename "1" to "5". Every value
	/// indexes themes and boosterPlaces, so both need at least eight entries in multiplayer.
	/// </summary>
	private int[] themeSequence1 = new int[]
	{
		0,
		1,
		2,
		5,
		4,
		6,
		7,
		3
	};

	private int[] themeSequence2 = new int[]
	{
		3,
		4,
		2,
		6,
		7,
		1,
		0,
		5
	};

	private int[] themeSequence3 = new int[]
	{
		2,
		3,
		6,
		5,
		4,
		7,
		0,
		1
	};

	private int[] themeSequence4 = new int[]
	{
		7,
		1,
		2,
		3,
		4,
		6,
		7,
		5
	};

	private int[] themeSequence5 = new int[]
	{
		5,
		4,
		5,
		6,
		3,
		1,
		0,
		2
	};

	private GUIStyle myStyle = new GUIStyle();

	private float playerMiniMapPosition;

	private float opponentMiniMapPosition;

	/// <summary>
	/// xval, xdashval, ydashval and zval are intermediate results of buttoncalculations. The last
	/// call wins, and Start reads ydashval and zval right after each call.
	/// </summary>
	private float xval;

	private float xdashval;

	private float ydashval;

	private float zval;

	public float lenght;

	public float lenght2;

	public static GameObject boosterTimer;

	public GameObject bostertimerrr;

	private bool once;
	
	/// <summary>
	/// Static, so it outlives this instance. Start clears it, and a later Start in the same session
	/// spawns the player at playerPos2 instead of playerStartPos.
	/// </summary>
	public static bool isStart = true;

	private void Awake()
	{
		LoopTrackCs.looptrackCs = this;
	}

	private void Start()
	{
		// Theme count comes from the inspector array. lastTheme starts at the last index, so the first
		// random pick avoids repeating it.
		this.totalTracks = this.track1.themes.Length;
		print("totalTracks" + this.totalTracks);
		this.lastTheme = this.totalTracks - 1;
		LoopTrackCs.destination = 840;
		// Each texture's authored inset is scaled with screen width: for width 60, height 300 and
		// Screen.width 960, the new inset is 120 by 600.
		this.miniMapBorder = GameObject.Find("miniMapBorder").guiTexture;
		this.buttoncalculations(this.miniMapBorder.gameObject.guiTexture.pixelInset.width, this.miniMapBorder.gameObject.guiTexture.pixelInset.height, 480f, 1280f);
		this.miniMapBorder.pixelInset = new Rect(0f, 0f, Screen.width / this.ydashval, Screen.width / this.zval);
		// The opponent markers created below reuse the ydashval and zval left by this second call,
		// so they get the player marker's size.
		this.miniMapPlayer = GameObject.Find("miniMapPlayer").guiTexture;
		this.buttoncalculations(this.miniMapPlayer.gameObject.guiTexture.pixelInset.width, this.miniMapPlayer.gameObject.guiTexture.pixelInset.height, 480f, 1280f);
		this.miniMapPlayer.pixelInset = new Rect(0f, 0f, Screen.width / this.ydashval, Screen.width / this.zval);
		print("this is LoopTrack");
		this.playerPos2 = GameObject.Find("PlayerPos2").transform;
		this.playerStartPos = GameObject.Find("PlayerStartPos").transform;
		LoopTrackCs.boosterTimer = this.bostertimerrr;
		LoopTrackCs.boosterTimer.SetActive(false);
		// Replaces any inspector values for the lateral slots.
		this.coinPos = new int[]
		{
			10,
			0,
			-10
		};
		// Sized purely from screen width, so the help images keep their aspect ratio on any
		// screen.
		this.help1.pixelInset = new Rect(0f, 0f, Screen.width / 4.2f, Screen.width / 3f);
		this.help2.pixelInset = new Rect(0f, 0f, Screen.width / 3, Screen.width / 4.2f);
		this.help3.pixelInset = new Rect(0f, 0f, Screen.width / 3, Screen.width / 4.2f);
		this.ChartoLoad = characterSelectioNEW.charSelected;
		if (this.ChartoLoad == null || this.ChartoLoad == string.Empty)
		{
			this.ChartoLoad = "Player3";
			print("jordan ChartoLoad is " + this.ChartoLoad);
		}
		if (!MenuPage.isSinglePlayer)
		{
			// Each participant's character name is loaded as a Resources prefab. The local
			// participant gets PlyerMStright enabled and index 0.
			foreach (string participantId in MironoMultiManager.mee.allPlayersCharNamesDict.Keys)
			{
				string charName = MironoMultiManager.mee.allPlayersCharNamesDict[participantId];
				Debug.Log("jordantm creating players=  " + charName);
				if (participantId == GPGMultiplayer.getCurrentPlayerParticipantId())
				{
					LoopTrackCs.playerObj = (UnityEngine.Object.Instantiate(Resources.Load(charName)) as GameObject);
					LoopTrackCs.playerObj.GetComponent<PlyerMStright>().enabled = true;
					LoopTrackCs.playerObj.GetComponent<Opponent>().enabled = false;
					LoopTrackCs.playerObj.GetComponent<PlyerMStright>().currentIndex = 0;
					LoopTrackCs.playerObj.transform.position = this.playerStartPos.position;
					MironoMultiManager.mee.allPlayersDict[participantId] = LoopTrackCs.playerObj.GetComponent<PlyerMStright>();
					LoopTrackCs.MyHeroTransform = MironoMultiManager.mee.allPlayersDict[participantId].transform;
				}
				else
				{
					// Opponents use the Opponent component instead, start 22 units to the right of
					// the start point in x, and get a "Point" marker for the minimap.
					GameObject opponentObj = UnityEngine.Object.Instantiate(Resources.Load(charName)) as GameObject;
					opponentObj.GetComponent<PlyerMStright>().enabled = false;
					opponentObj.GetComponent<Opponent>().enabled = true;
					opponentObj.GetComponent<Opponent>().currentIndex = 2;
					opponentObj.transform.position = new Vector3(this.playerStartPos.transform.position.x + 22f, this.playerStartPos.position.y, this.playerStartPos.position.z);
					MironoMultiManager.mee.allPlayersDict[participantId] = opponentObj.GetComponent<Opponent>();
					MironoMultiManager.mee.allPlayersDict[participantId].mytt = (UnityEngine.Object.Instantiate(Resources.Load("Point")) as GameObject);
					MironoMultiManager.mee.allPlayersDict[participantId].mytt.guiTexture.pixelInset = new Rect(0f, 0f, Screen.width / this.ydashval, Screen.width / this.zval);
					print("casey initialised opponent miniMap");
				}
			}
		}
		else
		{
			// Single player spawns the selected character (or the fallback) and loads the flag for
			// PlyerMStright.countryCODE.
			LoopTrackCs.playerObj = (UnityEngine.Object.Instantiate(Resources.Load(this.ChartoLoad)) as GameObject);
			LoopTrackCs.playerObj.GetComponent<PlyerMStright>().enabled = true;
			LoopTrackCs.playerObj.GetComponent<PlyerMStright>().loadMyFlag(PlyerMStright.countryCODE);
			LoopTrackCs.playerObj.GetComponent<Opponent>().enabled = false;
			if (LoopTrackCs.isStart)
			{
				LoopTrackCs.playerObj.transform.position = this.playerStartPos.position;
			}
			else
			{
				LoopTrackCs.playerObj.transform.position = this.playerPos2.position;
			}
		}
		// Looked up by the MainPlayer tag rather than taken from playerObj. Update reads its z
		// every frame, so a tagged object must exist after spawning.
		this.Player = GameObject.FindGameObjectWithTag("MainPlayer").transform;
		this.Player.gameObject.name = "Player";
		LoopTrackCs.Aj = GameObject.Find("AJ").transform;
		this.bool3 = true;
		// The first run writes "true", which makes the help sequence play once; the flag is set to
		// "false" right after, in every mode.
		if (!PlayerPrefs.HasKey(GameEnums.IsAppStart))
		{
			PlayerPrefs.SetString(GameEnums.IsAppStart, "true");
		}
		LoopTrackCs.isStart = false;
		if (PlayerPrefs.GetString(GameEnums.IsAppStart) == "true")
		{
			if (MenuPage.isSinglePlayer)
			{
				iTween.FadeTo(this.help1.gameObject, iTween.Hash(new object[]
				{
					"alpha",
					1,
					"time",
					0.5,
					"delay",
					0.5,
					"easetype",
					"easeincubic"
				}));
				iTween.MoveTo(this.help1.gameObject, iTween.Hash(new object[]
				{
					"y",
					0.65,
					"time",
					0.7,
					"delay",
					1,
					"onComplete",
					"moveComplete",
					"onCompleteTarget",
					base.gameObject
				}));
			}
			PlayerPrefs.SetString(GameEnums.IsAppStart, "false");
		}
		this.once = true;
		// Integer Random.Range excludes the upper bound, so this is 3 or 4.
		this.RandomTrackChangeCount = UnityEngine.Random.Range(3, 5);
		if (MenuPage.isSinglePlayer)
		{
			// A starting theme in 0..2; in multiplayer randomTheme keeps its default of 0 for the
			// initial segments.
			this.randomTheme = UnityEngine.Random.Range(0, 3);
		}
		// Both segments get a theme before Update runs. themeSequenceIndex is advanced so the
		// multiplayer sequence continues after this initial entry.
		this.restOfThemes(this.track2.themes);
		this.restOfThemes(this.track1.themes);
		this.themeSequenceIndex++;
		this.directionLight = GameObject.Find("Directional light").GetComponent<Light>();
		// Broadcasts this player's character name with an "oppchar_" prefix before the other pages
		// are started.
		MironoMultiManager.mee.tellToAll("oppchar_" + characterSelectioNEW.charSelected);
		print("casey have given replay 5");
		Debug.Log("jordantm Iam ingame and told to all my nameis=" + characterSelectioNEW.charSelected);
		MironoMultiManager.mee.allPagesStart();
	}

	/// <summary>
	/// Second step of the help1 loop: help1 snaps back to y 0.5 and turns invisible, then
	/// moveComplete2 decides what plays next.
	/// </summary>
	private void moveComplete()
	{
		iTween.MoveTo(this.help1.gameObject, iTween.Hash(new object[]
		{
			"y",
			0.5,
			"time",
			0.1,
			"delay",
			0,
			"onComplete",
			"moveComplete2",
			"onCompleteTarget",
			base.gameObject
		}));
		iTween.FadeTo(this.help1.gameObject, iTween.Hash(new object[]
		{
			"alpha",
			0,
			"time",
			0,
			"delay",
			0,
			"easetype",
			"easeincubic"
		}));
	}

	/// <summary>
	/// h1Count counts finished help cycles. Calls 1–2 replay help1, 3–4 slide help2 in, 5–6 slide
	/// help3 in, and at 7 no tween is started, so the chain ends: help1 plays three times in total,
	/// and help2 and help3 twice each.
	/// </summary>
	private void moveComplete2()
	{
		if (MenuPage.isSinglePlayer)
		{
			this.h1Count++;
			if (this.h1Count < 3)
			{
				iTween.FadeTo(this.help1.gameObject, iTween.Hash(new object[]
				{
					"alpha",
					1,
					"time",
					0,
					"delay",
					0,
					"easetype",
					"easeincubic"
				}));
				iTween.MoveTo(this.help1.gameObject, iTween.Hash(new object[]
				{
					"y",
					0.65,
					"time",
					0.7,
					"delay",
					0,
					"onComplete",
					"moveComplete",
					"onCompleteTarget",
					base.gameObject
				}));
			}
			else if (this.h1Count >= 3 && this.h1Count < 5)
			{
				iTween.FadeTo(this.help2.gameObject, iTween.Hash(new object[]
				{
					"alpha",
					1,
					"time",
					0.1,
					"delay",
					0,
					"easetype",
					"easeincubic"
				}));
				iTween.MoveTo(this.help2.gameObject, iTween.Hash(new object[]
				{
					"x",
					0,
					"time",
					1,
					"delay",
					0,
					"onComplete",
					"moveComplete3",
					"onCompleteTarget",
					base.gameObject
				}));
			}
			else if (this.h1Count >= 5 && this.h1Count < 7)
			{
				iTween.FadeTo(this.help3.gameObject, iTween.Hash(new object[]
				{
					"alpha",
					1,
					"time",
					0.1,
					"delay",
					0,
					"easetype",
					"easeincubic"
				}));
				iTween.MoveTo(this.help3.gameObject, iTween.Hash(new object[]
				{
					"x",
					0.6,
					"time",
					1,
					"delay",
					0,
					"onComplete",
					"moveComplete4",
					"onCompleteTarget",
					base.gameObject
				}));
			}
		}
	}

	/// <summary>
	/// Hides help2 and resets it to x 0.2, then loops back through moveComplete2 to bump h1Count.
	/// </summary>
	private void moveComplete3()
	{
		iTween.FadeTo(this.help2.gameObject, iTween.Hash(new object[]
		{
			"alpha",
			0,
			"time",
			0,
			"delay",
			0,
			"easetype",
			"easeincubic"
		}));
		iTween.MoveTo(this.help2.gameObject, iTween.Hash(new object[]
		{
			"x",
			0.2,
			"time",
			0.1,
			"delay",
			0,
			"onComplete",
			"moveComplete2",
			"onCompleteTarget",
			base.gameObject
		}));
	}

	/// <summary>
	/// Hides help3 and resets it to x 0.5 before returning to moveComplete2.
	/// </summary>
	private void moveComplete4()
	{
		iTween.FadeTo(this.help3.gameObject, iTween.Hash(new object[]
		{
			"alpha",
			0,
			"time",
			0,
			"delay",
			0,
			"easetype",
			"easeincubic"
		}));
		iTween.MoveTo(this.help3.gameObject, iTween.Hash(new object[]
		{
			"x",
			0.5,
			"time",
			0.1,
			"delay",
			0,
			"onComplete",
			"moveComplete2",
			"onCompleteTarget",
			base.gameObject
		}));
	}

	/// <summary>
	/// Retries until the value is not in usedValues. At least one value in [min, max) must be
	/// unused, or the loop never ends.
	/// </summary>
	private int RandNoRepeat(int min, int max)
	{
		int value = UnityEngine.Random.Range(min, max);
		while (this.usedValues.Contains(value))
		{
			value = UnityEngine.Random.Range(min, max);
		}
		return value;
	}

	/// <summary>
	/// Writes each opponent's progress into the shared SmoothFollowCs.mee.distanceTraveled2, so
	/// after the loop it holds the value of the last opponent visited. Entries that are not an
	/// Opponent, or have no marker, are skipped.
	/// </summary>
	private void forLoopCheckforOpponents()
	{
		foreach (string key in MironoMultiManager.mee.allPlayersDict.Keys)
		{
			Opponent opponent = MironoMultiManager.mee.allPlayersDict[key] as Opponent;
			if (!(opponent == null) && opponent.mytt)
			{
				Transform marker = opponent.mytt.guiTexture.transform;
				// Progress is startPoint plus z / 10, rounded: z = 1000 with startPoint 0 gives
				// 100.
				SmoothFollowCs.mee.distanceTraveled2 = Mathf.RoundToInt(SmoothFollowCs.mee.startPoint + opponent.gameObject.transform.position.z / 10f);
				this.opponentMiniMapPosition = SmoothFollowCs.mee.distanceTraveled2 * this.miniMapBorder.pixelInset.height / LoopTrackCs.destination;
				// height cancels out, so the marker's viewport y is progress / destination: 420 /
				// 840 = 0.5.
				marker.position = new Vector3(0.01f, this.opponentMiniMapPosition / this.miniMapBorder.pixelInset.height, 3f);
			}
		}
	}

	/// <summary>
	/// Opponent markers are updated after all Update calls have run, and only in multiplayer
	/// outside the ranking page.
	/// </summary>
	private void LateUpdate()
	{
		if (!MenuPage.isSinglePlayer && MironoMultiManager.MyGameState != MironoMultiManager.GameState.InRankingPage)
		{
			this.forLoopCheckforOpponents();
		}
	}

	private void Update()
	{
		this.PlayerXpos = this.Player.transform.position.z - limitToCreatTrack;
		this.opponentMiniMapPosition = SmoothFollowCs.mee.distanceTraveled2 * this.miniMapBorder.pixelInset.height / LoopTrackCs.destination;
		this.playerMiniMapPosition = SmoothFollowCs.mee.distanceTraveled * this.miniMapBorder.pixelInset.height / LoopTrackCs.destination;
		// As with opponents, y is distanceTraveled / destination, so 210 puts the marker at 0.25
		// of the screen height.
		this.miniMapPlayer.transform.position = new Vector3(0.01f, this.playerMiniMapPosition / this.miniMapBorder.pixelInset.height, 0f);
		// Because the same offset is subtracted on both sides, a segment is recycled once the
		// player's z reaches that segment's z. segment1Moved and segment0Due make the two branches
		// alternate, one move per segment passed.
		if (!this.segment1Moved && this.PlayerXpos >= this.TrackGroup2[this.tnum0].transform.position.z - this.limitToCreatTrack)
		{
			// Moves the segment behind the player to segmentLength past the current one.
			this.TrackGroup2[this.tnum1].transform.position = new Vector3(this.TrackGroup2[this.tnum0].transform.position.x, this.TrackGroup2[this.tnum0].transform.position.y, this.TrackGroup2[this.tnum0].transform.position.z + this.segmentLength);
			this.segment1Moved = true;
			this.segment0Due = true;
			this.once = true;
			if (PlyerMStright.playerStraight && MenuPage.isSinglePlayer)
			{
				// Each segment passed in single player adds 1 to the player's velocity and 0.01 to
				// the animation speed, so the run speeds up steadily.
				PlyerMStright.playerStraight.PlayerVelocity++;
				PlyerMStright.playerStraight.anim.speed += 0.01f;
			}
			this.TempIncNumb++;
			if (MenuPage.isSinglePlayer)
			{
				// The upper bound is exclusive. A pick equal to the previous theme (lastTheme) is bumped
				// by one. A pick past the last index is pulled back by two, which keeps it within
				// themes.Length.
				this.randomTheme = UnityEngine.Random.Range(this.MinRandomRange, this.MaxRandomRange);
				// Example: with MaxRandomRange 3 and lastTheme 2, a pick of 2 becomes 3, so two
				// consecutive segments never repeat a theme.
				if (this.randomTheme == this.lastTheme)
				{
					this.randomTheme++;
				}
				else if (this.randomTheme > this.totalTracks - 1)
				{
					this.randomTheme -= 2;
				}
				this.lastTheme = this.randomTheme;
			}
			else
			{
				if (this.themeSequenceIndex >= 8)
				{
					this.themeSequenceIndex = 0;
				}
				// A currentThemename outside "1" to "5" leaves randomTheme unchanged, so the
				// previous theme repeats, but the index still advances.
				if (MironoMultiManager.currentThemename == "1")
				{
					this.randomTheme = this.themeSequence1[this.themeSequenceIndex];
				}
				else if (MironoMultiManager.currentThemename == "2")
				{
					this.randomTheme = this.themeSequence2[this.themeSequenceIndex];
				}
				else if (MironoMultiManager.currentThemename == "3")
				{
					this.randomTheme = this.themeSequence3[this.themeSequenceIndex];
				}
				else if (MironoMultiManager.currentThemename == "4")
				{
					this.randomTheme = this.themeSequence4[this.themeSequenceIndex];
				}
				else if (MironoMultiManager.currentThemename == "5")
				{
					this.randomTheme = this.themeSequence5[this.themeSequenceIndex];
				}
				this.themeSequenceIndex++;
			}
			// Past z 4000 picks span 0 to totalTracks - 2, plus the bump: with 13 themes that is
			// 0..11, and up to 12 after the bump.
			if (this.PlayerXpos > 4000f && this.MaxRandomRange < this.totalTracks)
			{
				this.MaxRandomRange = this.totalTracks - 1;
			}
			this.restOfThemes(this.track2.themes);
			this.TempIncNumb = 0;
		}
		// Moves the other segment ahead. randomTheme is not re-picked here, so track1 gets the
		// same index that track2 just received.
		if (this.segment0Due && this.PlayerXpos >= this.TrackGroup2[this.tnum1].transform.position.z - this.limitToCreatTrack)
		{
			this.TrackGroup2[this.tnum0].transform.position = new Vector3(this.TrackGroup2[this.tnum1].transform.position.x, this.TrackGroup2[this.tnum1].transform.position.y, this.TrackGroup2[this.tnum1].transform.position.z + segmentLength);
			this.segment0Due = false;
			this.segment1Moved = false;
			this.once = true;
			this.TempIncNumb2++;
			this.TempIncNumb2 = 0;
			// One random power-up from powerUps is offered on each second-segment move;
			// placePowerUp may still decline it.
			this.placePowerUp(this.powerUps[UnityEngine.Random.Range(0, this.powerUps.Length)]);
			this.restOfThemes(this.track1.themes);
		}
		// Re-enables the player's arrow every frame in multiplayer.
		if (!MenuPage.isSinglePlayer)
		{
			if (PlyerMStright.playerStraight)
			{
				PlyerMStright.playerStraight.playerArrow.SetActive(true);
			}
		}
	}

	private void placePowerUp(GameObject powerUp)
	{
		// powerUpReady acts as a cooldown: it is cleared here and set again 10 s later by
		// callbackmagnet.
		if (this.PlayerXpos > powerUp.transform.position.z && this.powerUpReady)
		{
			this.powerUpReady = false;
			this.RandomPlace = UnityEngine.Random.Range(0, 3);
			// The anchor is chosen by randomTheme from track2, so boosterPlaces needs an entry for
			// every theme index that can be picked.
			powerUp.transform.position = new Vector3(this.track2.boosterPlaces[this.randomTheme].position.x, this.track2.boosterPlaces[this.randomTheme].position.y, this.track2.boosterPlaces[this.randomTheme].position.z);
			Booster.checkRayCast = true;
			// Started by name, so renaming callbackmagnet breaks the cooldown without a compile
			// error.
			base.StartCoroutine("callbackmagnet");
		}
	}

	private void xfun(float buttonwidth, float buttonheight)
	{
		this.xval = buttonwidth / buttonheight;
	}

	private void xdashfun(float buttonwidth, float pageres, float minscreen)
	{
		this.xdashval = buttonwidth * minscreen / pageres;
	}

	private void ydashfun(float minscreen, float xdashval)
	{
		this.ydashval = minscreen / xdashval;
	}

	private void zfun()
	{
		this.zval = this.xval * this.ydashval;
	}

	/// <summary>
	/// Order matters: ydashfun reads xdashval, and zfun reads xval and ydashval. minscreen cancels,
	/// leaving ydashval = pageres / width and zval = pageres / height.
	/// </summary>
	private void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
	{
		this.xfun(buttonwidth, buttonheight);
		this.xdashfun(buttonwidth, pageres, minscreen);
		this.ydashfun(minscreen, this.xdashval);
		this.zfun();
	}

	private IEnumerator callbackKey()
	{
		yield return new WaitForSeconds(40f);
		this.powerUpReady = true;
		yield break;
	}

	private IEnumerator callbackmagnet()
	{
		yield return new WaitForSeconds(10f);
		this.powerUpReady = true;
		yield break;
	}

	/// <summary>
	/// Shows exactly one child: every active entry is turned off, then gm[randomTheme] is turned
	/// on. randomTheme must be below gm.Length.
	/// </summary>
	private void restOfThemes(GameObject[] gm)
	{
		// Theme 4 is swapped to 1 while the player's shield is on. This changes randomTheme
		// itself, so a later placePowerUp uses anchor 1 as well.
		if (PlyerMStright.playerStraight && PlyerMStright.playerStraight.shieldOn && this.randomTheme == 4)
		{
			this.randomTheme = 1;
		}
		for (int i = 0; i < gm.Length; i++)
		{
			if (gm[i].activeInHierarchy)
			{
				gm[i].SetActive(false);
			}
		}
		gm[this.randomTheme].SetActive(true);
	}

	/// <summary>
	/// Activates child randomTheme among the first eight and deactivates the other seven. A value
	/// outside 0..7 changes nothing, and gm must hold at least eight entries.
	/// </summary>
	private void restOfThemes2(GameObject[] gm)
	{
		switch (this.randomTheme)
		{
		case 0:
			if (!gm[0].activeInHierarchy)
			{
				gm[0].SetActive(true);
			}
			if (gm[1].activeInHierarchy)
			{
				gm[1].SetActive(false);
			}
			if (gm[2].activeInHierarchy)
			{
				gm[2].SetActive(false);
			}
			if (gm[2].activeInHierarchy)
			{
				gm[2].SetActive(false);
			}
			if (gm[3].activeInHierarchy)
			{
				gm[3].SetActive(false);
			}
			if (gm[4].activeInHierarchy)
			{
				gm[4].SetActive(false);
			}
			if (gm[5].activeInHierarchy)
			{
				gm[5].SetActive(false);
			}
			if (gm[6].activeInHierarchy)
			{
				gm[6].SetActive(false);
			}
			if (gm[7].activeInHierarchy)
			{
				gm[7].SetActive(false);
			}
			break;
		case 1:
			if (gm[0].activeInHierarchy)
			{
				gm[0].SetActive(false);
			}
			if (!gm[1].activeInHierarchy)
			{
				gm[1].SetActive(true);
			}
			if (gm[2].activeInHierarchy)
			{
				gm[2].SetActive(false);
			}
			if (gm[2].activeInHierarchy)
			{
				gm[2].SetActive(false);
			}
			if (gm[3].activeInHierarchy)
			{
				gm[3].SetActive(false);
			}
			if (gm[4].activeInHierarchy)
			{
				gm[4].SetActive(false);
			}
			if (gm[5].activeInHierarchy)
			{
				gm[5].SetActive(false);
			}
			if (gm[6].activeInHierarchy)
			{
				gm[6].SetActive(false);
			}
			if (gm[7].activeInHierarchy)
			{
				gm[7].SetActive(false);
			}
			break;
		case 2:
			if (gm[0].activeInHierarchy)
			{
				gm[0].SetActive(false);
			}
			if (gm[1].activeInHierarchy)
			{
				gm[1].SetActive(false);
			}
			if (!gm[2].activeInHierarchy)
			{
				gm[2].SetActive(true);
			}
			if (gm[3].activeInHierarchy)
			{
				gm[3].SetActive(false);
			}
			if (gm[4].activeInHierarchy)
			{
				gm[4].SetActive(false);
			}
			if (gm[5].activeInHierarchy)
			{
				gm[5].SetActive(false);
			}
			if (gm[6].activeInHierarchy)
			{
				gm[6].SetActive(false);
			}
			if (gm[7].activeInHierarchy)
			{
				gm[7].SetActive(false);
			}
			break;
		case 3:
			if (gm[0].activeInHierarchy)
			{
				gm[0].SetActive(false);
			}
			if (gm[1].activeInHierarchy)
			{
				gm[1].SetActive(false);
			}
			if (gm[2].activeInHierarchy)
			{
				gm[2].SetActive(false);
			}
			if (!gm[3].activeInHierarchy)
			{
				gm[3].SetActive(true);
			}
			if (gm[4].activeInHierarchy)
			{
				gm[4].SetActive(false);
			}
			if (gm[5].activeInHierarchy)
			{
				gm[5].SetActive(false);
			}
			if (gm[6].activeInHierarchy)
			{
				gm[6].SetActive(false);
			}
			if (gm[7].activeInHierarchy)
			{
				gm[7].SetActive(false);
			}
			break;
		case 4:
			if (gm[0].activeInHierarchy)
			{
				gm[0].SetActive(false);
			}
			if (gm[1].activeInHierarchy)
			{
				gm[1].SetActive(false);
			}
			if (gm[2].activeInHierarchy)
			{
				gm[2].SetActive(false);
			}
			if (gm[3].activeInHierarchy)
			{
				gm[3].SetActive(false);
			}
			if (!gm[4].activeInHierarchy)
			{
				gm[4].SetActive(true);
			}
			if (gm[5].activeInHierarchy)
			{
				gm[5].SetActive(false);
			}
			if (gm[6].activeInHierarchy)
			{
				gm[6].SetActive(false);
			}
			if (gm[7].activeInHierarchy)
			{
				gm[7].SetActive(false);
			}
			break;
		case 5:
			if (gm[0].activeInHierarchy)
			{
				gm[0].SetActive(false);
			}
			if (gm[1].activeInHierarchy)
			{
				gm[1].SetActive(false);
			}
			if (gm[2].activeInHierarchy)
			{
				gm[2].SetActive(false);
			}
			if (gm[3].activeInHierarchy)
			{
				gm[3].SetActive(false);
			}
			if (gm[4].activeInHierarchy)
			{
				gm[4].SetActive(false);
			}
			if (!gm[5].activeInHierarchy)
			{
				gm[5].SetActive(true);
			}
			if (gm[6].activeInHierarchy)
			{
				gm[6].SetActive(false);
			}
			if (gm[7].activeInHierarchy)
			{
				gm[7].SetActive(false);
			}
			break;
		case 6:
			if (gm[0].activeInHierarchy)
			{
				gm[0].SetActive(false);
			}
			if (gm[1].activeInHierarchy)
			{
				gm[1].SetActive(false);
			}
			if (gm[2].activeInHierarchy)
			{
				gm[2].SetActive(false);
			}
			if (gm[3].activeInHierarchy)
			{
				gm[3].SetActive(false);
			}
			if (gm[4].activeInHierarchy)
			{
				gm[4].SetActive(false);
			}
			if (gm[5].activeInHierarchy)
			{
				gm[5].SetActive(false);
			}
			if (!gm[6].activeInHierarchy)
			{
				gm[6].SetActive(true);
			}
			if (gm[7].activeInHierarchy)
			{
				gm[7].SetActive(false);
			}
			break;
		case 7:
			if (gm[0].activeInHierarchy)
			{
				gm[0].SetActive(false);
			}
			if (gm[1].activeInHierarchy)
			{
				gm[1].SetActive(false);
			}
			if (gm[2].activeInHierarchy)
			{
				gm[2].SetActive(false);
			}
			if (gm[3].activeInHierarchy)
			{
				gm[3].SetActive(false);
			}
			if (gm[4].activeInHierarchy)
			{
				gm[4].SetActive(false);
			}
			if (gm[5].activeInHierarchy)
			{
				gm[5].SetActive(false);
			}
			if (gm[6].activeInHierarchy)
			{
				gm[6].SetActive(false);
			}
			if (!gm[7].activeInHierarchy)
			{
				gm[7].SetActive(true);
			}
			break;
		}
	}

	private void DisableAlltrcks()
	{
	}

	/// <summary>
	/// Acts only on the first call after a segment move sets once. It gives each child a random
	/// lateral x from coinPos and keeps its y and z.
	/// </summary>
	private void ResetObstacles(GameObject obsGroup)
	{
		if (this.once)
		{
			for (int i = 0; i < obsGroup.transform.GetChildCount(); i++)
			{
				this.RandomPlace = UnityEngine.Random.Range(0, 3);
				int num = this.RandNoRepeat(0, obsGroup.transform.GetChildCount());
				float z = UnityEngine.Random.Range(obsGroup.transform.GetChild(i).transform.position.z + 100f, obsGroup.transform.GetChild(i).transform.position.z + 200f);
				obsGroup.transform.GetChild(i).transform.position = new Vector3(this.coinPos[this.RandomPlace], obsGroup.transform.GetChild(i).transform.position.y, obsGroup.transform.GetChild(i).transform.position.z);
			}
		}
		this.once = false;
	}

	/// <summary>
	/// Serializable, so the inspector fills these arrays. themes and boosterPlaces are both indexed
	/// by randomTheme.
	/// </summary>
	[Serializable]
	public class Tracks
	{
		public GameObject[] themes;

		public Transform[] boosterPlaces;

		public Transform[] keyPlaces;
	}
}
