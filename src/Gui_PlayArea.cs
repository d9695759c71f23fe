using UnityEngine;

/// <summary>
/// The in-game HUD: coins of the runner and of the opponent, the coin doubler's effect and seconds left, and the
/// pause button, which opens the pause screen and stops time until pauseScreen closes it.
/// </summary>
public class Gui_PlayArea : MonoBehaviour
{
	public static Gui_PlayArea gui;
	public static bool gamePause = false;
	public static float ShieldTimeNeed = 10f;

	public int Coins = 0;
	public int OppCoins = 0;
	public GUIText coinsText;
	public GUIText oppCoinsText;
	public GUIText doublerTimeText;
	public GameObject shieldEffect;
	public GameObject doublerEffect;
	public GUITexture pauseBtn;
	public GameObject pauseScreenObj;

	float doublerTimeLeft = 0;

	void Awake()
	{
		gui = this;
	}

	void Start()
	{
		pauseBtn.pixelInset = new Rect(0, 0, Screen.width / 8, Screen.width / 8);
		UpdateCoins1();
		UpdateCoins2();
		gameConfigs.mee.runActions(gameConfigs.INGAME_page);
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0) && !gamePause && pauseBtn.GetScreenRect().Contains(Input.mousePosition))
		{
			pauseScreenObj.SetActive(true);
			Time.timeScale = 0;
			gamePause = true;
		}
		if (doublerTimeLeft > 0)
		{
			doublerTimeLeft -= Time.deltaTime;
			doublerTimeText.text = Mathf.CeilToInt(doublerTimeLeft).ToString();
			if (doublerTimeLeft <= 0)
				doublerTimeText.gameObject.SetActive(false);
		}
	}

	public void UpdateCoins1()
	{
		coinsText.text = Coins.ToString();
	}

	public void UpdateCoins2()
	{
		oppCoinsText.text = OppCoins.ToString();
	}

	void coinDoublerEffect()
	{
		doublerEffect.SetActive(true);
		Invoke("hideDoublerEffect", 0.3f);
	}

	void hideDoublerEffect()
	{
		doublerEffect.SetActive(false);
	}

	void CoinDoublerTimer()
	{
		doublerTimeLeft = ShieldTimeNeed;
		doublerTimeText.text = Mathf.CeilToInt(doublerTimeLeft).ToString();
		doublerTimeText.gameObject.SetActive(true);
	}
}
