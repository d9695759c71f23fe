using UnityEngine;

/// <summary>
/// The one web view of the game, for the more-games page and the banner. It is made hidden once the ad config is
/// read and lives on the boot object.
/// </summary>
public class WebViewTest : MonoBehaviour
{
	public static WebViewTest mee;
	public static bool ismoreGamesShowing = false;
	public static bool isBannerShowing = false;
	public WebViewObject webview;

	void Awake()
	{
		mee = this;
	}

	public void InitWebViewWithLinksMirono()
	{
		if (webview)
			return;
		webview = gameObject.AddComponent<WebViewObject>();
		webview.SetVisibility(false);
	}

	/// <summary>
	/// Shows the view: the banner page at the bottom, or more games as loaded by the caller.
	/// </summary>
	public void myStart(bool banner)
	{
		if (webview)
		{
			if (banner)
			{
				webview.LoadURL(gameConfigs.bannerHtmlLink);
				webview.SetMargins(0, Screen.height - Screen.height / 100 * 18, 0, 0);
			}
			webview.SetVisibility(true);
		}
		if (banner)
			isBannerShowing = true;
		else
			ismoreGamesShowing = true;
	}

	public void hidWebView()
	{
		if (webview)
			webview.SetVisibility(false);
		ismoreGamesShowing = false;
	}

	/// <summary>
	/// Back pressed with nothing showing: the exit more-games page, full screen.
	/// </summary>
	public void myStart2()
	{
		if (webview)
		{
			webview.LoadURL(gameConfigs.moregamelinkExit);
			webview.SetMargins(0, 0, 0, 0);
		}
		myStart(false);
	}
}
