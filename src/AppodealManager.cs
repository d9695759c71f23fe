using UnityEngine;

/// <summary>
/// On the boot object beside gameConfigs, which reaches it by SendMessage.
/// </summary>
public class AppodealManager : MonoBehaviour
{
	public string appKey = "";

	void addScriptss()
	{
		if (!GetComponent<WebViewTest>())
		{
			gameObject.AddComponent<WebViewTest>();
		}
		Appodeal.initialize(appKey, Appodeal.INTERSTITIAL);
	}

	void showappodeal()
	{
		print("rovantm showing appodeal");
		Appodeal.show(Appodeal.INTERSTITIAL);
	}
}
