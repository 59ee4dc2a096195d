/*
 * Results screen at the end of a round. Start copies the round's level, shots, hits and game score
 * from mShoot, shows them and computes accuracy, then the score, which it saves and reports to
 * Play Games. Main Menu and Replay each set one of QuitPressed/RestartPressed, reset Shoot and
 * Timer, fade to white and call PlayAdd. PlayAdd shows a rewarded video unless "RemoveAdds" is
 * saved non-zero. Whether the ad finishes, is skipped or fails, the chosen scene loads after a
 * two-second wait. GetAccuracy must run before GetScore, because the score uses Accuracy.
 */
using System.Collections;

using UnityEngine.UI; // Required for UI Elements

using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;

using GooglePlayGames;

using UnityEngine;



public class EndRoundScreen : MonoBehaviour

{



    /// <summary>
    /// Shoot is messaged by method name ("InEndRoundScreen", "resetStats"), while mShoot is read
    /// directly for the round's stats.
    /// </summary>
    public Component Shoot;

    public Animator Fade;

    public Image FadeColor;

    public Shoot mShoot;



    int GotCurrentLevel;

    int GotHighestLevel;

    int GotShotsFired;

    int GotTotalTargetsShot;

    int GotGameScore;


    public Text CurrentLevelText;
    public Text HighestLevelText;

    public Text TargetsHitText;
    public Text ShotsFiredText;

    public Button btMainMenu;
    public Button btReplayGame;
    public Button btLeaderboard;

    /// <summary>
    /// MainMenu sends it "ResetGame", while Restart sends "ResetGameEnd".
    /// </summary>
    public Component Timer;

    /// <summary>
    /// The button handlers set exactly one of these two flags. PlayAdd and HandleShowResult read
    /// them to decide between reloading Level1 and loading MainMenu.
    /// </summary>
    bool RestartPressed;
    bool QuitPressed;


    private float Accuracy;
    public Text tAccuracy;

    private float AccuracyScore;
    private int LevelScore;
    private float Score;
    private float Highscore;
    public Text tScore;
    public Text tHighScore;

    public Animator aAccuracy;
    public Animator aScore;
    public Animator aPersonaBest;

    public GameObject gMessage;
    public Text tMessage;
    public Animator aMessage;

    bool FirstGame;
    int GamesPlayed;

    bool HasAddTracker;

    int ShowAdd;

    public Scene MainMenuScene;

    public Scene Level1Scene;

    private string sMainMenu = ("MainMenu");
    private string sRestart = ("Level1");

    private GameObject AddTracker;

    private float DelayTime = 10f;
    // Use this for initialization

    void Start()

    {

        Shoot.SendMessage("InEndRoundScreen");
        Fade.gameObject.SetActive(true);
        Fade.Play("FadeOut");


        GotCurrentLevel = mShoot.P_CurrentLevel;

        GotHighestLevel = mShoot.P_HighestLevel;

        GotShotsFired = mShoot.P_ShotsFired;

        GotTotalTargetsShot = mShoot.P_GoodTargetsHit;
        GotGameScore = mShoot.P_GameScore;

        btLeaderboard.onClick.AddListener(LoadLeaderboard);

        CurrentLevelText.text = GotCurrentLevel.ToString();

        HighestLevelText.text = GotHighestLevel.ToString();

        TargetsHitText.text = GotTotalTargetsShot.ToString();
        ShotsFiredText.text = GotShotsFired.ToString();

        btReplayGame.onClick.AddListener(Restart);
        btMainMenu.onClick.AddListener(MainMenu);

        // Instantiated copies get the "(Clone)" suffix, so this finds the instance
        // LoadBackgroundAudio creates from the AddTracker prefab.
        AddTracker = GameObject.Find("AddTracker(Clone)");

        GetAccuracy();

        // A missing key reads as 0, so any positive score on the first game becomes the high
        // score.
        Highscore = PlayerPrefs.GetFloat("HighScore");

        GamesPlayed = PlayerPrefs.GetInt("TotalGamesPlayed");
        // Runs after GetAccuracy and after HighScore and TotalGamesPlayed are read, because
        // GetScore uses all three.
        GetScore();
    }

    public void MainMenu()
    {
        QuitPressed = true;
        RestartPressed = false;

        // All three buttons are disabled so a second press cannot start another ad or scene load.
        btReplayGame.interactable = false;
        btMainMenu.interactable = false;
        btLeaderboard.interactable = false;

        Shoot.SendMessage("resetStats");

        Timer.SendMessage("ResetGame");

        PlayerPrefs.Save();

        FadeColor.color = Color.white;
        Fade.Play("FadeIn");

        PlayAdd();
    }




    public void GetAccuracy()
	{

		if (GotShotsFired > 0)
		{
			// The float cast avoids integer division: 7 hits from 10 shots gives 70 rather than 0.
			Accuracy = ((GotTotalTargetsShot / (float)GotShotsFired) * 100);
		}
		else
		{
			// With no shots fired, accuracy is 0% and plays "Bad", with no division by zero.
			Accuracy = 0;
		}
		// "f0" rounds to a whole percent, so 66.67 shows as "67%".
		tAccuracy.text = ((Accuracy).ToString("f0") + "%");

		// Bands: under 50 plays "Bad", 50 to under 90 plays "Okay", 90–100 plays "Good".
		if (Accuracy < 50 && Accuracy >= 0)
		{
			aAccuracy.Play("Bad");
		}
		if (Accuracy >= 50 && Accuracy < 90)
		{
			aAccuracy.Play("Okay");
		}
		if (Accuracy >= 90 && Accuracy <= 100)
		{
			aAccuracy.Play("Good");
		}
	}

	private void LoadLeaderboard()
	{
		if (Social.localUser.authenticated == true)
		{
			// The leaderboard UI opens only for a signed-in user; otherwise the message panel
			// animates in.
			PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
		}
		else
		{
			tMessage.text = ("Could not connect to Google Play Services, please check your internet connection");
			aMessage.Play("MessageIn");
		}
	}

	public void GetScore()
	{
		// Example: game score 500 at 80% accuracy on level 3 gives AccuracyScore 400 and
		// LevelScore 300, for a Score of 1200.
		AccuracyScore = GotGameScore * Accuracy / 100;
		LevelScore = GotCurrentLevel * 100;
		Score = GotGameScore + LevelScore + AccuracyScore;

		// Replaces the level number Start wrote with LevelScore, so level 3 shows "300".
		CurrentLevelText.text = (LevelScore.ToString());
		tScore.text = (Score.ToString("f0"));

		// Incremented once per results screen and stored with SetInt; it is flushed when a later
		// Save runs.
		GamesPlayed = GamesPlayed + 1;
		PlayerPrefs.SetInt("TotalGamesPlayed", GamesPlayed);
		Debug.Log(" you have played a total of: " + GamesPlayed);

		// The test is strictly greater, so matching the old best neither saves it nor plays the
		// personal-best animations.
		if (Score > Highscore)
		{
			Highscore = Score;
			PlayerPrefs.SetFloat("HighScore", Highscore);
			PlayerPrefs.Save();

			aScore.Play("Good");
			aPersonaBest.Play("Good");

			// The cast truncates toward zero, so 1234.9 becomes 1234.
			int submitscore = (int)Score;

			Debug.Log(submitscore + " is the score submitted to Googleplay. " + Score + " is the score Score the game thinks you hold. " + Highscore + " is what i think your HighScore should be");
		}

		// The score is reported for every game while signed in, not only for a new best.
		if (Social.localUser.authenticated == true)
		{
			int submitscore = (int)Score;

			Social.ReportScore(submitscore, "YOUR_LEADERBOARD_ID", (bool success) => {

				if (success)
				{
					Debug.Log("Successfully added score");
				}
				else
				{
					tMessage.text = ("Could not connect to Google Play Services to submit your score, please check your internet connection");
					aMessage.Play("MessageIn");
				}
			});

			// GamesPlayed is at least 1 after the increment above, so this reports the first-game
			// achievement on every signed-in game.
			if (GamesPlayed > 0)
			{
				Social.ReportProgress("YOUR_FIRST_GAME_ACHIEVEMENT_ID", 100.0f, (bool success) => {
				});
			}

			// First fires on the 100th game.
			if (GamesPlayed >= 100)
			{
				Social.ReportProgress("YOUR_HUNDRED_GAMES_ACHIEVEMENT_ID", 100.0f, (bool success) => {

				});
			}
		}

		// Shows the best score, which may have just been raised above.
		tHighScore.text = (Highscore.ToString("f0"));
	}

	public void Restart()

    {
        Debug.Log("You pressed Restart");
        RestartPressed = true;
        QuitPressed = false;
        btReplayGame.interactable = false;
        btMainMenu.interactable = false;
        btLeaderboard.interactable = false;

        Shoot.SendMessage("resetStats");

        Timer.SendMessage("ResetGameEnd");


        Fade.gameObject.SetActive(true);
        FadeColor.color = Color.white;
        Fade.Play("FadeIn");

        // Repeats Start's tracker lookup once; later calls keep the reference it found.
        if (HasAddTracker == false)
        {
            AddTracker = GameObject.Find("AddTracker(Clone)");
            HasAddTracker = true;
        }

        PlayAdd();
    }

    /// <summary>
    /// Waits two seconds, then loads Level1 by name whatever buildIndex holds.
    /// </summary>
    IEnumerator ReLoadGameAfterWait(int buildIndex)
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Level1");
    }

    IEnumerator ReLoadGameAfterWait_2()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Level1");
    }

    /// <summary>
    /// Saves PlayerPrefs before the wait, then loads MainMenu by name; the buildIndex passed by
    /// callers does not change which scene loads.
    /// </summary>
    IEnumerator LoadMenuAfterWait(int buildIndex)
    {
        PlayerPrefs.Save();
        yield return new WaitForSeconds(2f);
        Debug.Log("Did i make it to here - Pressing menu button");
        SceneManager.LoadScene("MainMenu");
    }

    private void PlayAdd()

    {
        // 0, which is also the default when the key is missing, means ads are shown.
        ShowAdd = PlayerPrefs.GetInt("RemoveAdds");
        if (ShowAdd == 0)
        {
            Debug.Log("Should have played an add");

            // If no ad is ready, the Failed branch runs at once so the scene change still happens.
            if (Advertisement.IsReady("rewardedVideo"))

            {
                var options = new ShowOptions { resultCallback = HandleShowResult };

                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                HandleShowResult(ShowResult.Failed);
            }
        }
        else
        {
            Debug.Log("You Must have Purcahsed the Remove Adds IAP");

            if (QuitPressed == true)
            {
                StartCoroutine(LoadMenuAfterWait(SceneManager.GetActiveScene().buildIndex + 1));
                Debug.Log("Purchased remove adds IAP and loading menu");
            }
            if (RestartPressed == true)
            {
                // Started by its method name as a string, while the menu coroutine is started by
                // passing the IEnumerator.
                StartCoroutine("ReLoadGameAfterWait_2");
                Debug.Log("Purchased remove adds IAP and Restarting Game");

            }
        }
    }

    /// <summary>
    /// Finished, skipped and failed are treated alike: the tracker is told an ad was watched, a
    /// restart reloads Level1 and Main Menu loads MainMenu.
    /// </summary>
    private void HandleShowResult(ShowResult result)

    {
        switch (result)
        {
            case ShowResult.Finished:
                if (QuitPressed == true)
                {
                    Debug.Log("Quit Pressed and add Watched");
                    AddTracker.SendMessage("AddWatched");
                    StartCoroutine(LoadMenuAfterWait(SceneManager.GetActiveScene().buildIndex + 1));
                }
                if (RestartPressed == true)
                {
                    Debug.Log("Restart Pressed and add Watched");
                    AddTracker.SendMessage("AddWatched");
                    StartCoroutine("ReLoadGameAfterWait_2");
                }
                break;

            case ShowResult.Skipped:

                if (QuitPressed == true)
                {
                    Debug.Log("Quit Pressed and add Skipped");
                    AddTracker.SendMessage("AddWatched");
                    StartCoroutine(LoadMenuAfterWait(SceneManager.GetActiveScene().buildIndex + 1));
                }
                if (RestartPressed == true)
                {
                    Debug.Log("Restart Pressed and add Skipped");
                    AddTracker.SendMessage("AddWatched");
                    StartCoroutine("ReLoadGameAfterWait_2");
                }
                break;

            case ShowResult.Failed:
                if (QuitPressed == true)
                {
                    Debug.Log("Quit Pressed and add failed");
                    AddTracker.SendMessage("AddWatched");
                    StartCoroutine(LoadMenuAfterWait(SceneManager.GetActiveScene().buildIndex + 1));
                }
                if (RestartPressed == true)
                {
                    Debug.Log("Restart Pressed and add failed");
                    AddTracker.SendMessage("AddWatched");
                    StartCoroutine("ReLoadGameAfterWait_2");
                }
                break;
        }
    }
}
