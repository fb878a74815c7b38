/*
 * Keeps one persistent manager that adds a component for each text asset name under
 * Resources/CustomCode. Each frame it polls for scene changes, pause and resume through
 * Time.timeScale, and screen orientation, and raises the matching event for those components.
 */
using UnityEngine;
using System.Collections.Generic;


namespace CustomCode
{

	public class CustomResourcesManager : MonoBehaviour
	{
		private const string CUSTOM_ITEM_PATH = "CustomCode";

		public static CustomResourcesManager Instance;

		private List<string> classes;
		
		private string currentLevel = string.Empty;
		private float time = 0f;
		private float currentTimescale = 1f; 

		private ScreenOrientation CurrentOrientation;
		#region EVENTS
		public event EmptyEventHandler NewSceneEvent;
		public event EmptyEventHandler PauseEvent;
		public event EmptyEventHandler ResumeEvent;
		public event EmptyEventHandler ApplicationInactiveEvent;
		public event EmptyEventHandler OrientationChangeEvent;
		#endregion

		public void OnApplicationInactive() 
		{
			if (ApplicationInactiveEvent != null) ApplicationInactiveEvent(); 
		}
		
		void Awake()
		{
			Init ();
		}

		void Init()
		{
			// The first instance survives scene loads and builds the components; any later copy
			// destroys its own object.
			if (Instance == null)
			{
				Instance = this;
				DontDestroyOnLoad(this);
				LoadClassesByResources();
				MakeItems();
			}
			else
			{
				Destroy(gameObject);
			}
		}

		void LoadClassesByResources()
		{			
			classes = new List<string>();			
			Object[] obs = Resources.LoadAll(CUSTOM_ITEM_PATH, typeof(TextAsset));
			foreach(Object textAsset in obs)
			{
				TextAsset ta = (TextAsset)textAsset;
				classes.Add(ta.name);
				Debug.Log("Load class: " + ta.name);
			}			
		}

		void MakeItems()
		{				
			foreach(string item in classes)
			{
				try
				{				 					
					// Each asset name must match a component type name; a failure is logged and
					// the remaining names are still tried.
					gameObject.AddComponent(item);
				}
				catch(System.Exception e)
				{
					Debug.LogException(e);
				}
			}
			
		}

		void Update()
		{
			// time counts alongside timeSinceLevelLoad, which restarts on a load, so time running
			// ahead marks a new scene.
			if (time > Time.timeSinceLevelLoad)
				SetNewLevel();
			else
				time += Time.deltaTime;
			if (Time.timeScale != currentTimescale)
				ProcessTimescale();
			CheckOrientation();
		}

		void CheckOrientation()
		{
			// The field starts as Unknown, so the first Update always raises
			// OrientationChangeEvent.
			if (CurrentOrientation == ScreenOrientation.Unknown || CurrentOrientation != Screen.orientation)
			{
				CurrentOrientation = Screen.orientation;
				if(OrientationChangeEvent != null)
					OrientationChangeEvent();
			}
		}

		void SetNewLevel()
		{
			string level = Application.loadedLevelName;
			
			if(level != currentLevel)
			{
				time = 0f;
				currentLevel = level;
				if(NewSceneEvent != null)
					NewSceneEvent();
			}
		}

		void ProcessTimescale()
		{
			// Only a change to zero raises PauseEvent, and only a change from zero raises
			// ResumeEvent.
			if(Time.timeScale == 0f)
			{
				if(PauseEvent != null)
					PauseEvent();
				currentTimescale = Time.timeScale;
			}
			else
			{
				if (currentTimescale == 0f)
				{
					currentTimescale = Time.timeScale;
					if(ResumeEvent != null)
						ResumeEvent();
				}
				else
				{
					currentTimescale = Time.timeScale;
				}
			}
		}

	}
}
