/*
 * On Start, logs the saved coins, ads watched, fastest time, highest level and high score. With
 * ResetPlayerPrefs ticked it deletes every PlayerPrefs key and then logs the values again.
 */
using UnityEngine.UI; // Required for UI Elements

using UnityEngine;



public class DebugPlayerPrefs : MonoBehaviour {

	public bool ResetPlayerPrefs;

	// Use this for initialization
	void Start ()
	{
		Debug.Log("-- Number of Coins = " + PlayerPrefs.GetInt("Coins")
						  + " -- Number of adds watched = " + PlayerPrefs.GetInt("NumberOfAddsWatched")
												  + " -- FastestTime = " + PlayerPrefs.GetFloat("FastestTime")
														   + " -- Highest Level = " + PlayerPrefs.GetInt("HighestLevel")
															+ " -- High Score = " + PlayerPrefs.GetFloat("HighScore"));

	if (ResetPlayerPrefs == true)
	    {
		PlayerPrefs.DeleteAll();
		Debug.Log("Deleter all the save Data");

		    // After DeleteAll the getters return their defaults, so this second log shows 0 for
		    // each value.
		    Debug.Log("-- Number of Coins = " + PlayerPrefs.GetInt("Coins")
						  + " -- Number of adds watched = " + PlayerPrefs.GetInt("NumberOfAddsWatched")
												  + " -- FastestTime = " + PlayerPrefs.GetFloat("FastestTime")
														   + " -- Highest Level = " + PlayerPrefs.GetInt("HighestLevel")
														   +" -- Highest Level = " + PlayerPrefs.GetInt("HighestLevel")
															+ " -- High Score = " + PlayerPrefs.GetFloat("HighScore"));
	    }
	}
}
