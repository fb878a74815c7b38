/*
 * Fits a full-screen texture to the display. On the menu button it hides the controls, shows a
 * loading indicator and loads scene 0 asynchronously.
 */
using UnityEngine;
using System.Collections;

public class FullScreenMenu : MonoBehaviour {
	public GameObject loadingIndicator;
	public GameObject[] controls;
	public UITexture fullScreenTex;
	
	// Use this for initialization
	void Start () {
		if(fullScreenTex.mainTexture!=null){
			fullScreenTex.aspectRatio = 1.0f * fullScreenTex.mainTexture.width/fullScreenTex.mainTexture.height;
			// A texture narrower than the screen keeps its ratio by width: 1024x768 (1.33) on
			// 1920x1080 (1.78) uses BasedOnWidth.
			if(1.0f * fullScreenTex.mainTexture.width/fullScreenTex.mainTexture.height < 1.0f * Screen.width/Screen.height)
			{
				fullScreenTex.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				
			}
			else{
				
				fullScreenTex.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			}
		}
	}
	
	IEnumerator LoadMenu()
	{
		AsyncOperation async = Application.LoadLevelAsync(0);
		while(!async.isDone)
			yield return null;
	}
	
	public void OnMenuButton_Click()
	{
		foreach (GameObject item in controls) {
			item.SetActive(false);
		}
		loadingIndicator.SetActive(true);

		StartCoroutine(LoadMenu());
	}
}
