using UnityEngine.UI; // Required for UI Elements
using UnityEngine;


public class FastestTime : MonoBehaviour {

	public Text FastestTimeText;


	private float FastestZoneTime;

	public Button DeleteFastestTime;

	// Use this for initialization
	void Start ()
	{
		FastestZoneTime = PlayerPrefs.GetFloat("FastestTime");

		// The int cast applies before the division. 125.5 seconds gives "2" and "5.50", shown as
		// "2:5.50".
		string FastestZoneTimeMinutes = ((int)FastestZoneTime / 60).ToString();
		string FastestZoneTimeSeconds = (FastestZoneTime % 60).ToString("f2");

		FastestTimeText.text = (FastestZoneTimeMinutes + ":" + FastestZoneTimeSeconds);

		DeleteFastestTime.onClick.AddListener (ResetFastestTime);

	}


	void ResetFastestTime ()
	{
		PlayerPrefs.DeleteKey ("FastestTime");
	}

	// Update is called once per frame
	void Update () {
		
	}
}
