/*
 * Wires the main menu. Start attaches the button handlers, activates Play Games, signs in, and
 * shows and reports the saved high score. Update runs a free-coin cooldown kept in static fields
 * so it carries over between menu loads. A finished rewarded ad starts that cooldown, tells
 * CoinCounter to grant the reward and tells the ad tracker an ad was watched. Achievements and
 * leaderboard open only for a signed-in user; otherwise a message animates in.
 */
using UnityEngine.UI; // Required for UI Elements

using GooglePlayGames;

using UnityEngine.SocialPlatforms;

using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;

using GooglePlayGames.BasicApi.SavedGame;

using UnityEngine;





public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads; false means the cooldown is running.
    /// </summary>
    private static bool RewardAddAvailable = true;


    public Button StartGame;
    public Button Achievements; // Button for Achivements
    public Button Leaderboard; //button for Leaderboard
    public Button FreeCoins;
    /// <summary>
    /// Counts down in seconds, and only while RewardAddAvailable is false.
    /// </summary>
    private static float FreeCoinTimer;
    public float FreeCoinTimerStartValue;

    public Text FreeCoinCountdownTimeText;
    public GameObject CoinCountdowntextObject;

    public Component CoinCounter;

    private GameObject AddTracker;

    public GameObject gMessage;
    public Text tMessage;
    public Animator aMessage;

    bool CheckGoogleLogin;
    bool IsConnectedToGoogleServices;

    bool HighScoreUpToDate;

    public Text tHighScore;
    public Animator aHighScore;

    bool HasAddTracker;

    public Animator aShopScreen;
    public Button Shop;
    public Button btSaveClose;

    public Button btSettings;

    public GameObject gSettings;
    public Animator aSettings;

    // Use this for initialization
    void Start()
	{
		StartGame.onClick.AddListener(StartGameNow);
		Shop.onClick.AddListener(LoadShop);
		Achievements.onClick.AddListener(LoadAchievements);
		Leaderboard.onClick.AddListener(LoadLeaderboard);
		btSettings.onClick.AddListener(EnableSettings);
		FreeCoins.onClick.AddListener(AddCoinsNow);
		btSaveClose.onClick.AddListener(CloseShop);

		// Update turns the countdown text back on in the next frame while the cooldown runs.
		if (RewardAddAvailable == false)
		{
			CoinCountdowntextObject.SetActive(false);
		}

		GooglePlayGames.PlayGamesPlatform.Activate();

		// These instance flags start false on each menu load, so sign-in and the high-score sync
		// are attempted every time the menu opens.
		if (CheckGoogleLogin == false)
		{
			ConnectToGoolgleServices();
		}

		if (HighScoreUpToDate == false)
		{
			CheckHighScoreSync();
		}
	}

    private void Update()
    {
        // FreeCoinTimer is static like RewardAddAvailable and starts at 0, so the game's first menu
        // frame runs this block: the reward becomes available and the timer is set to
        // FreeCoinTimerStartValue. A cooldown left running when the menu is left goes on when it
        // loads again.
        if (FreeCoinTimer <= 0)
        {
            RewardAddAvailable = true;
            CoinCountdowntextObject.SetActive(false);
            FreeCoinTimer = FreeCoinTimerStartValue;
            FreeCoins.interactable = true;
        }

        if (RewardAddAvailable == false)
        {
            FreeCoins.interactable = false;
            CoinCountdowntextObject.SetActive(true);
            FreeCoinTimer -= Time.deltaTime;
            // Example: 125.5 s shows as "2:5.50", because the seconds are not zero-padded.
            string FreeCoinTimerMinutes = ((int)FreeCoinTimer / 60).ToString();
            string FreeCoinTimerSeconds = (FreeCoinTimer % 60).ToString("f2");
            FreeCoinCountdownTimeText.text = (FreeCoinTimerMinutes + ":" + FreeCoinTimerSeconds);
        }
    }

    private void StartGameNow()
	{
        SceneManager.LoadScene("Level1");
    }

    private void LoadShop()
	{
		aShopScreen.Play("Shop_In");
	}

    private void CloseShop()
    {
        aShopScreen.Play("Shop_Out");
        PlayerPrefs.Save();
    }

    private void LoadAchievements()

    {
        
        if (Social.localUser.authenticated == true)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            tMessage.text = ("Could not connect to Google Play Services, please check your internet connection");
            aMessage.Play("MessageIn");
        }

        Debug.Log("i would have loaded Achivements Scene");
    }



    private void LoadLeaderboard()
    {
        if (Social.localUser.authenticated == true)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
        else
        {
            tMessage.text = ("Could not connect to Google Play Services, please check your internet connection");
            aMessage.Play("MessageIn");
        }

        Debug.Log("i would have loaded Leaderboard Scene");

    }

    private void AddCoinsNow()

    {
        // If no ad is ready, nothing is shown, no reward is given and the button stays enabled.
        if (Advertisement.IsReady("rewardedVideo"))

        {
            var options = new ShowOptions { resultCallback = HandleShowResult };

            Advertisement.Show("rewardedVideo", options);
        }

        // Found once and kept for the messages in HandleShowResult.
        if (HasAddTracker == false)
        {
            AddTracker = GameObject.Find("AddTracker(Clone)");
            HasAddTracker = true;
        }
    }

    private void HandleShowResult(ShowResult result)

    {
        switch (result)

        {
            case ShowResult.Finished:

                Debug.Log("The ad was successfully shown.");

                // Only a finished ad starts the cooldown and grants coins; skipped or failed ads
                // are only counted as watched.
                RewardAddAvailable = false;

                CoinCounter.SendMessage("RewardAddWatched");

                AddTracker.SendMessage("AddWatched");

                
                break;

            case ShowResult.Skipped:

                Debug.Log("The ad was skipped before reaching the end.");

                AddTracker.SendMessage("AddWatched");
                break;

            case ShowResult.Failed:

                Debug.LogError("The ad failed to be shown.");

                AddTracker.SendMessage("AddWatched");

                break;

        }

    }

    public void ConnectToGoolgleServices()
	{
		if (CheckGoogleLogin == false)
		{
			// The callback sets CheckGoogleLogin only on success, so a failed sign-in can be
			// retried.
			Social.localUser.Authenticate((bool success) =>
			{

				if (success == true)
				{
					IsConnectedToGoogleServices = success;
					CheckGoogleLogin = true;

					
				}
				else
				{
					tMessage.text = ("Could not Connect to Google Play Services.");
					aMessage.Play("MessageIn");
				}
			});
		}
	}

	/// <summary>
	/// Clears the flag so a retry runs even after an earlier successful sign-in.
	/// </summary>
	public void ReConnectToGooglePlay()
	{
		CheckGoogleLogin = false;
		ConnectToGoolgleServices();
	}

	public void EnableSettings()
	{
		aSettings.Play("SettingsIn");
	}

	public void CheckHighScoreSync()
	{
		
		float HighScore = PlayerPrefs.GetFloat("HighScore");
		// Truncated for the leaderboard, so 999.7 is submitted as 999.
		int SubmitScore = (int)HighScore;

		tHighScore.text = ("Your Score: " + HighScore.ToString("F0"));

		// Exactly 0, which includes no saved score, plays "Bad"; any other value plays "Good".
		if (HighScore == 0)
		{
			aHighScore.Play("Bad");
		}
		else
		{
			aHighScore.Play("Good");
		}



		// If sign-in has not completed yet, nothing is reported and HighScoreUpToDate stays false.
		if (Social.localUser.authenticated == true)
		{
			Social.ReportScore(SubmitScore, "YOUR_LEADERBOARD_ID", (bool success) =>
			{

				if (success == true)
				{
					HighScoreUpToDate = true;
				}
				else
				{
					tMessage.text = ("Could not connect to Google Play Services, Your score will be saved and updated when you regain connection");
					aMessage.Play("MessageIn");
				}
			});
		}



	}
}
