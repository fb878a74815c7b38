/*
 * Runs enemy waves, where each waves entry is a spawn count. Wave n spawns random picks from the
 * first n+1 bots at random spawners. Each wave's coroutine starts the next one, and after the last
 * wave NGameMenu.OnWon is called unless isMenu is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PVZ : MonoBehaviour {

	public float startDelay = 10f;
	public float delayTime = 3f;
	public float minDelayTime = 0.1f;
	public Spawner[] spawners;
	public GameObject[] bots;
	private List<GameObject> botsToSpawn;
	public int[] waves;
	private int wavesCount;
	private int spawnCount;
	private int currentWave;
	public bool isMenu;//true if we are in menu

	public static PVZ Instance;

	[Range(0, 100)]
	public float decreaseSPI;


	void Awake () { 
		Instance = this;
	}



	// Use this for initialization
	void Start () {
		spawnCount = waves[currentWave];
		wavesCount = waves.Length;

		botsToSpawn = new List<GameObject>();
		SetupBots();
		StartCoroutine(StartSpawn(spawnCount));
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	IEnumerator StartSpawn(int count)
	{
		yield return new WaitForSeconds(startDelay);
		for(int a = 0; a < count; a++){
			Spawner randSpawner = spawners[Random.Range(0, spawners.Length)];
			GameObject randBot = botsToSpawn[Random.Range(0, botsToSpawn.Count)];
			randSpawner.Spawn(randBot);

			if(delayTime > minDelayTime){
				// Each spawn cuts the delay by decreaseSPI percent, and the cut carries into later
				// waves: 3 s with 10 gives 2.7, then 2.43.
				delayTime -= (delayTime / 100) * decreaseSPI;
			}

			yield return new WaitForSeconds(delayTime);
		}

		if(currentWave < wavesCount - 1){
			currentWave++;
			spawnCount = waves[currentWave];
			SetupBots();
			StartCoroutine(StartSpawn(spawnCount));
		}else{
			if(!isMenu)
				NGameMenu.Instance.OnWon();
		}
	}

	void SetupBots()
	{
		botsToSpawn.Clear();
		// bots needs at least as many entries as waves.
		for(int a = 0; a < currentWave + 1; a++){
			botsToSpawn.Add(bots[a]);
		}
	}



}
