/*
 * Shop and placement controller, reached through the static Instance. The button methods set
 * buildingID and call Select, which keeps the prefab only if the player can afford it and shows
 * the free cells. Clicking a Cell then calls Build, which pays, places the prefab and starts that
 * slot's cooldown. fills, lights and delays are parallel to buildings and must be at least as
 * long.
 */
using UnityEngine;
using System.Collections;

public class Builder : MonoBehaviour {

	public GameObject[] buildings;
	public UISprite[] fills;
	public GameObject[] lights;
	public int[] delays;
	/// <summary>
	/// True while a slot's cooldown runs, and Build refuses that slot during that time.
	/// </summary>
	private bool[] refresh;

	private int delay = 0;

	private GameObject selectedBuilding;
	private int buildingID;

	public int money = 0;

	public UILabel moneyLabel;

	public static Builder Instance;

	public GameObject particles;

	public AudioClip buildSound;


	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		refresh = new bool[buildings.Length];
	}
	
	
	void Update () 
	{
		moneyLabel.text = money.ToString();
		for(int i = 0; i < buildings.Length; i++)
		{
			if(fills[i].fillAmount > 0)
			{
				// The fill drains at 1/delays[i] per second, so with a delay of 5 it goes from 1
				// to 0 in 5 s.
				fills[i].fillAmount -= Time.deltaTime / delays[i];
			}
		}
	
	}

	public void Build(GameObject cell)
	{
		if(selectedBuilding)
		{
			int cost = selectedBuilding.GetComponent<Building>().cost;

			if(money >= cost && !refresh[buildingID] && selectedBuilding != null)
			{
				GameObject effects = Instantiate(particles, cell.transform.position, particles.transform.rotation) as GameObject;
				Destroy(effects, 1);
				Instantiate(selectedBuilding, cell.transform.position, selectedBuilding.transform.rotation);
				money -= cost;
				// Clearing the selection means each pick places one building, and the next one
				// needs another button press.
				selectedBuilding = null;
				fills[buildingID].fillAmount = 1;
				SoundPlayer.Instance.Play(buildSound);
				Field.Instance.Off();
				foreach(GameObject light in lights)
				{
					light.SetActive(false);
				}
				StartCoroutine(Refresh(buildingID));
			}
		}
	}

	IEnumerator Refresh(int _ID)
	{
		refresh[_ID] = true;
		yield return new WaitForSeconds(delays[buildingID]);
		refresh[_ID] = false;
	}

	public void FirstBuilding()
	{
		buildingID = 0;
		Select();
	}
	
	public void SecondBuilding()
	{
		buildingID = 1;
		Select();
	}

	public void ThirdBuilding()
	{
		buildingID = 2;
		Select();

	}

	public void FourthBuilding()
	{
		buildingID = 3;
		Select();
	}

	/// <summary>
	/// Each press turns every highlight off first, so at most one light is on.
	/// </summary>
	void Select()
	{
		foreach(GameObject l in lights)
		{
			l.SetActive(false);
		}
		if(money >= buildings[buildingID].GetComponent<Building>().cost)
		{
			selectedBuilding = buildings[buildingID];
			Field.Instance.On();
			lights[buildingID].SetActive(true);
		}else{
			// An unaffordable pick hides the cells but keeps any earlier selectedBuilding.
			Field.Instance.Off();
		}
		
	}

	

}
