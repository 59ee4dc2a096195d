/*
 * Instantiates the AudioPlayer and AddTracker prefabs from Resources once per play session. Static
 * flags stop every later scene's Start from spawning copies.
 */
using UnityEngine;

public class LoadBackgroundAudio : MonoBehaviour

{

	public GameObject AudioPlayerPrefab;
	static bool AudioSetUp;

	static bool AddTrackerSetUp;

	public GameObject AddTrackerPrefab;

	void Start()
	{
		if (AudioSetUp == false)
		{
			AudioPlayerPrefab = Resources.Load("AudioPlayer") as GameObject;
			Instantiate(AudioPlayerPrefab);
			AudioSetUp = true;
		}
		if (AddTrackerSetUp == false)
		{
			AddTrackerPrefab = Resources.Load("AddTracker") as GameObject;
			Instantiate(AddTrackerPrefab);
			AddTrackerSetUp = true;
		}

	}
}
