using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestButton : MonoBehaviour {

	public Button btTestButton; //button for reloading

	public float DelayTime = 10.0f;


	// Use this for initialization
	void Start () {
	
		//add a button listerner
		btTestButton.onClick.AddListener (testReloadingGame);

	}

	//test reloading of game
	void testReloadingGame (){
	
		//load level again as a co-routine -- added code here so i can have a delay in the coroutine 
		StartCoroutine ("TestReLoadGameAfterWait_2");
	}


	//Called as a Co-Routine After "StartCoroutine" is called
	IEnumerator TestReLoadGameAfterWait_2(){
		
		// Uses scaled time, so a Time.timeScale of 0 stalls this wait and the reload never
		// happens.
		yield return new WaitForSeconds (DelayTime);
		//load the first level
		SceneManager.LoadScene ("Level1");

		// Still runs, because LoadScene only takes effect at the end of this frame.
		Debug.Log ("Checking i made it here");
	}



}
