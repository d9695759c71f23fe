using UnityEngine;
using System.Collections;

/// <summary>
/// On the boot object. Shows the menu ad full screen before the menu when the ad config asks for one; a tap on it
/// opens its link. Either way the menu loads after it.
/// </summary>
public class ImageLoader : MonoBehaviour
{
	public static ImageLoader mee;
	public static bool needChartBoost = false;
	public bool isPortraitGame = true;
	public string menuLevelName = "Menu";
	public float menuAdTime = 5f;

	GameObject menuAd;
	string menuAdId;
	bool menuAdShowing = false;

	void Awake()
	{
		mee = this;
	}

	public void loadImageForMenuAd(string adId, string imgPath)
	{
		menuAdId = adId;
		StartCoroutine(loadMenuAd(imgPath));
	}

	IEnumerator loadMenuAd(string imgPath)
	{
		WWW www = new WWW(imgPath);
		yield return www;
		if (www.error != null)
		{
			print("rovantm menu ad NOT loaded " + www.error);
			Application.LoadLevel(menuLevelName);
			yield break;
		}
		menuAd = new GameObject("menuAd");
		menuAd.AddComponent("GUITexture");
		menuAd.transform.position = new Vector3(0.5f, 0.5f, 20);
		menuAd.transform.localScale = new Vector3(1, 1, 0);
		menuAd.guiTexture.texture = www.texture;
		menuAdShowing = true;
		Invoke("gotoMenu", menuAdTime);
	}

	void Update()
	{
		if (menuAdShowing && Input.GetMouseButtonDown(0) && menuAd.guiTexture.GetScreenRect().Contains(Input.mousePosition))
		{
			Analytics.gua.sendEventHit("menuad", "click", menuAdId, -1);
			Application.OpenURL(gameConfigs.menuAdClickLink);
			gotoMenu();
		}
	}

	void gotoMenu()
	{
		if (!menuAdShowing)
			return;
		menuAdShowing = false;
		CancelInvoke();
		Destroy(menuAd);
		Application.LoadLevel(menuLevelName);
	}
}
