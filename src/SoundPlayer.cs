using UnityEngine;

/// <summary>
/// Plays clips through the AudioSource on its object.
/// </summary>
public class SoundPlayer : MonoBehaviour {

	public static SoundPlayer Instance;

	void Awake()
	{
		Instance = this;
	}

	public void Play(AudioClip clip)
	{
		GetComponent<AudioSource>().PlayOneShot(clip);
	}

	/// <summary>
	/// Plays the Resources clip of that name.
	/// </summary>
	public static void PlaySound(string name)
	{
		Instance.Play(Resources.Load(name) as AudioClip);
	}
}
