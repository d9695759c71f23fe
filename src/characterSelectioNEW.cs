using UnityEngine;

/// <summary>
/// Character select scene: taps are raycast and routed by the name of the hit object. The characters are named
/// like their Resources prefabs; the first is free, the others are bought once with coins. Play starts the single
/// run, or in a race adds this player's character to the room.
/// </summary>
public class characterSelectioNEW : MonoBehaviour
{
	public static string charSelected = string.Empty;
	public static characterSelectioNEW mee;
	public GameObject playOrBuy;
	public GameObject[] characters;
	public int[] prices;

	RaycastHit hit = new RaycastHit();
	Ray ray;
	int shown;

	void Start()
	{
		mee = this;
		MironoMultiManager.mee.allPagesStart();
		if (charSelected == string.Empty)
		{
			select(0);
		}
		if (!MenuPage.isSinglePlayer)
		{
			// In a race play stays hidden until the room is connected.
			playOrBuy.SetActive(false);
			PopupManager.mee.joiningRoom.SetActive(true);
			if (!MironoMultiManager.fromInvitation)
			{
				int others = MironoMultiManager.requiredPlayerstoStart - 1;
				if (MultiSetup.myWorkIs == "quickrace")
				{
					GPGMultiplayer.createQuickMatch(others, others);
				}
				else
				{
					GPGMultiplayer.showPlayerSelector(others, others);
				}
			}
		}
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (WebViewTest.ismoreGamesShowing)
			{
				return;
			}
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				for (int i = 0; i < characters.Length; i++)
				{
					if (hit.transform.name == characters[i].name)
					{
						select(i);
					}
				}
				if (hit.transform.name == "playOrBuy")
				{
					playOrBuyClick();
				}
			}
		}
	}

	/// <summary>
	/// Shows a character; only an unlocked one becomes the one that plays.
	/// </summary>
	void select(int i)
	{
		shown = i;
		print("balatm selected " + characters[i].name + " unlocked=" + isUnlocked(i));
		if (isUnlocked(i))
		{
			charSelected = characters[i].name;
			MironoMultiManager.bikeToLoad = charSelected;
		}
	}

	/// <summary>
	/// The first character is always free; the second and third are unlocked by their PlayerPrefs keys.
	/// </summary>
	bool isUnlocked(int i)
	{
		if (i == 1)
			return PlayerPrefs.GetString(GameEnums.Char2Unlocked) == "true";
		if (i == 2)
			return PlayerPrefs.GetString(GameEnums.Char3Unlocked) == "true";
		return true;
	}

	void playOrBuyClick()
	{
		if (!isUnlocked(shown))
		{
			int coins = PlayerPrefs.GetInt(GameEnums.Coins);
			if (coins >= prices[shown])
			{
				PlayerPrefs.SetInt(GameEnums.Coins, coins - prices[shown]);
				PlayerPrefs.SetString(shown == 1 ? GameEnums.Char2Unlocked : GameEnums.Char3Unlocked, "true");
				print("balatm bought " + characters[shown].name);
				select(shown);
			}
			else
			{
				print("balatm not enough coins for " + characters[shown].name);
			}
			return;
		}
		if (MenuPage.isSinglePlayer)
		{
			PopupManager.mee.showLoadingAnim();
			Application.LoadLevelAsync(3);
		}
		else
		{
			PopupManager.mee.waitingPop.SetActive(true);
			PopupManager.mee.waitingPopClose.SetActive(true);
			playOrBuy.SetActive(false);
			MironoMultiManager.mee.addCharNames(GPGMultiplayer.getCurrentPlayerParticipantId(), charSelected);
			MironoMultiManager.mee.tellToAll("oppchar_" + charSelected);
		}
	}
}
