/*
 * Lays out the bottom banner at scene start from AppSettings.Banner, raising the menu and user
 * widgets' bottom anchors by the banner height or resetting them to zero.
 */
using UnityEngine;

public class BannerSetup : MonoBehaviour {
	public UIWidget menuWidget;
	public UIWidget bannerWidget;
	public UIWidget userWidget;
	public UIRoot uiRoot;
	// Use this for initialization
	void Awake () {
		menuWidget.gameObject.SetActive(true);
		if(AppSettings.Banner){
			ShowBanner ();
		}else{
			HideBanner ();
		}

	}

	void ShowBanner()
	{
		// Uses the smaller of manualHeight and its width-scaled value, times 0.16: 720 on a
		// 1080x1920 screen gives 720*1080/1920 = 405, so 64.
		int currentHeight = (int)(Mathf.Min( uiRoot.manualHeight, ( uiRoot.manualHeight * Screen.width ) / Screen.height) * 0.16f);
		bannerWidget.gameObject.SetActive(true);
		menuWidget.bottomAnchor.absolute = currentHeight;
		userWidget.bottomAnchor.absolute = currentHeight;
		bannerWidget.topAnchor.absolute = currentHeight;
	}

	void HideBanner()
	{
		menuWidget.bottomAnchor.absolute = 0;
		userWidget.bottomAnchor.absolute = 0;
		bannerWidget.topAnchor.absolute = 0;
		bannerWidget.gameObject.SetActive(false);
	}
}
