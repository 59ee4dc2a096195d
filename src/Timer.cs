using UnityEngine.UI; // Required for UI Elements
using UnityEngine;

/// <summary>
/// Counts the round's time down across levels and opens the end-round screen at zero. Lives on the
/// GameLogic object, which Shoot and EndRoundScreen send their timer messages to.
/// </summary>
public class Timer : MonoBehaviour
{
    public float RoundTime = 60f;
    [Header("Seconds taken off by a penalty target")]
    public float DeductTime = 5f;
    [Header("Seconds the clock stops for an add-time target")]
    public float PauseTime = 3f;

    public Text tTimer;
    public GameObject gEndRoundScreen;

    /// <summary>
    /// Static, like Shoot's stats, so the time left carries into the next level until a reset.
    /// </summary>
    static float TimeLeft;
    static bool NewGame = true;

    private float PausedFor;
    private bool RoundOver;

    void Start()
    {
        if (NewGame == true)
        {
            TimeLeft = RoundTime;
            NewGame = false;
        }
        ShowTime();
    }

    void Update()
    {
        if (RoundOver == true)
        {
            return;
        }

        if (PausedFor > 0)
        {
            PausedFor -= Time.deltaTime;
        }
        else
        {
            TimeLeft -= Time.deltaTime;
        }

        if (TimeLeft <= 0)
        {
            TimeLeft = 0;
            RoundOver = true;
            gEndRoundScreen.SetActive(true);
        }
        ShowTime();
    }

    void ShowTime()
    {
        tTimer.text = TimeLeft.ToString("f1");
    }

    void TimerDeduct()
    {
        TimeLeft -= DeductTime;
    }

    void TimerPaused()
    {
        PausedFor = PauseTime;
    }

    void CoinCollected()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
        PlayerPrefs.Save();
    }

    // Main Menu and Restart on the end-round screen: the next game starts with the full time.
    void ResetGame()
    {
        NewGame = true;
    }

    void ResetGameEnd()
    {
        NewGame = true;
    }
}
