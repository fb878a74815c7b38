using UnityEngine;

/// <summary>
/// Holds the state of play; OnWon and OnLost end it and show the won or the lost screen.
/// </summary>
public class NGameMenu : MonoBehaviour {

	public enum StateType
	{
		Game, Won, Lost
	}

	public static NGameMenu Instance;

	// A level starts in play.
	public StateType State = StateType.Game;

	// Each screen holds a FullScreenMenu and stays hidden until the round ends.
	public GameObject wonScreen;
	public GameObject lostScreen;

	void Awake()
	{
		Instance = this;
	}

	public void OnWon()
	{
		End(StateType.Won, wonScreen);
	}

	public void OnLost()
	{
		End(StateType.Lost, lostScreen);
	}

	/// <summary>
	/// Only the first end of a round counts, so a lost round never shows the won screen too.
	/// </summary>
	void End(StateType state, GameObject screen)
	{
		if(State != StateType.Game)
		{
			return;
		}
		State = state;
		screen.SetActive(true);
	}
}
