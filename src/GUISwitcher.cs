using UnityEngine;

public class GUISwitcher : MonoBehaviour {
	public GameObject guiContainer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the in-game GUI only while the menu state is Game, checked every frame.
		if(NGameMenu.Instance.State != NGameMenu.StateType.Game){
			guiContainer.SetActive(false);
		}else{
			guiContainer.SetActive(true);
		}
	}
}
