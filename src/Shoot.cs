/*
 * Turns screen touches, or left clicks in the Windows editor, into raycast shots, and keeps the
 * run's score and statistics. Each shot triggers the ambient flash and adds to ShotsFired. A ray
 * that hits an object on the target layer within 100 units plays a random gunshot clip and sends
 * HitByRay to that object. RequiredTargetHit, DeductTargetHit, AddTimeHit and CoinHit take the
 * results of hits, and once every required target is hit, the next scene in build order loads. The
 * statistics are static, so they carry over between scene loads until resetStats clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    //This value is to be checked for completion 
    private int RequiredTargetsHitInLevel = 0;
    /// <summary>
    /// The number of objects tagged RequiredTarget at Start; when RequiredTargetsHitInLevel reaches
    /// it, the level ends.
    /// </summary>
    private int RequiredTargetCount;
    GameObject Timer;


    //Stats


    static int ShotsFired = 0;
    /// <summary>
    /// These static counters survive scene loads because every Shoot instance shares them; only
    /// RequiredTargetsHitInLevel starts at zero for each instance.
    /// </summary>
    static int TotalTargetsShot = 0;
    static int CurrentLevel = 0;
    static int HighestLevel = 0;
    static int GoodTargetsHit = 0;
    static int BadTargetsHit = 0;




    public int P_CurrentLevel;
    public int P_HighestLevel;
    public int P_ShotsFired;
    public int P_TotalTargetsShot;
    public int P_GoodTargetsHit;
    public int P_GameScore;

 


    //Object layers
    LayerMask TargetsLayer;
    

    //Audios

    public AudioSource GunShotSource;
    public AudioClip[] GunShotClips;

    //Shoot Flash
    public Gradient FlashAmbient;
    Color OldAmbient;

    public float FlashTime;
    float FlashFalloff;

    float FlashProgress;

    public FlashingAmbiennt AmbientController;

    
    bool CanShoot = true;

    public float FlashDuration = 0.2f;


    void Start()
    {
        
        //LayerMasks
        TargetsLayer = 8;
        
        //Multi Touch Enable
        Input.multiTouchEnabled = true;

        gScoreDisplay = GameObject.Find("ScoreDisplay");
        ScoreDisplay = gScoreDisplay.GetComponent<Text>();

        //Get count of targets in need of shot
        RequiredTargetCount = GameObject.FindGameObjectsWithTag("RequiredTarget").Length;

        Timer = GameObject.Find("GameLogic");

        HighestLevel = PlayerPrefs.GetInt("HighestLevel");
    }



    void Update()
    {
        if (CanShoot == true)
        {

            // Each touch that began this frame fires its own shot, so two fingers landing together
            // fire twice.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);

                    // The flash and the shot count come before the raycast, so misses are counted
                    // as well.
                    AmbientController.SendMessage("Flash");
                    ShotsFired++;

                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100.0f))
                    {
                        // The LayerMask converts to its integer value here, so this compares the
                        // layer index set in Start, not a bit mask.
                        if (hit.collider.gameObject.layer == TargetsLayer)
                        {
                            int n = Random.Range(0, GunShotClips.Length);
                            GunShotSource.clip = GunShotClips[n];
                            GunShotSource.Play();
                            hit.collider.SendMessage("HitByRay");



                        }
                    }
                }
            }

            //shooting for testing purposes on non touch
            if (Input.GetMouseButtonDown(0) && Application.platform == RuntimePlatform.WindowsEditor)
            {
                
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);

                AmbientController.SendMessage("Flash");
                ShotsFired++;

                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100.0f))
                {
                    if (hit.collider.gameObject.layer == TargetsLayer)
                    {
                        int n = Random.Range(0, GunShotClips.Length);
                        GunShotSource.clip = GunShotClips[n];
                        GunShotSource.Play();
                        hit.collider.SendMessage("HitByRay");

                    }
                }
            }

        }


        ScoreDisplay.text = GameScore.ToString();
        
    }

    //Score
    static int GameScore = 0;
    Text ScoreDisplay;
    GameObject gScoreDisplay;
    int TargetValue;

    #region For Targets
    /// <summary>
    /// Each call counts as a good hit and adds TargetValue to the score. For example, with three
    /// tagged targets worth 10 each, the third call brings the level count to 3, which matches
    /// RequiredTargetCount, adds 30 in total and starts the next load.
    /// </summary>
    public void RequiredTargetHit(int TargetValue)
    {

        RequiredTargetsHitInLevel = RequiredTargetsHitInLevel + 1;

        TotalTargetsShot++;
        GoodTargetsHit++;

        GameScore += TargetValue;
        ScoreDisplay.text = GameScore.ToString();



        // The test uses equality rather than greater-or-equal, so calls made after the count is
        // reached do not start another load.
        if (RequiredTargetCount == RequiredTargetsHitInLevel)
        {
            LoadNextScene();
        }
    }

    public void DeductTargetHit(int DeductTargetValue)
    {
        Timer.SendMessage("TimerDeduct");

        BadTargetsHit++;

        // There is no lower bound: a 50-point deduction from a score of 20 leaves -30.
        GameScore -= DeductTargetValue;
        ScoreDisplay.text = GameScore.ToString();
    }

    public void AddTimeHit()
    {
        Timer.SendMessage("TimerPaused");
        GoodTargetsHit++;
    }



    public void CoinHit()
    {
        Timer.SendMessage("CoinCollected");
    }

    #endregion


    public void LoadNextScene()
    {
        CurrentLevel++;

        // Example: with HighestLevel 3 read at Start, finishing a level makes CurrentLevel go from
        // 2 to 3, and 3 is written; the static HighestLevel itself is not changed here.
        if (CurrentLevel >= HighestLevel)
        {
            PlayerPrefs.SetInt("HighestLevel", CurrentLevel);
        }

        StartCoroutine(LoadAfterWait(SceneManager.GetActiveScene().buildIndex + 1));
    }

    IEnumerator LoadAfterWait(int buildIndex)
    {
        PlayerPrefs.Save(); // to make sure the currentlevel reset is idfferent and their Shots fired is different
        
        yield return new WaitForSeconds(.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);


    }






    /// <summary>
    /// Stops shooting and copies the static stats into the public instance fields.
    /// </summary>
    public void InEndRoundScreen()
    {
        CanShoot = false;

        
        P_CurrentLevel = CurrentLevel;
        P_HighestLevel = HighestLevel;
        P_ShotsFired = ShotsFired;
        P_TotalTargetsShot = TotalTargetsShot;
        P_GoodTargetsHit = GoodTargetsHit;

        P_GameScore = GameScore;

    }

    /// <summary>
    /// HighestLevel is left alone, so the saved best level survives a reset.
    /// </summary>
    public void resetStats() //reset all stats attributes
    {
        GameScore = 0;
        CurrentLevel = 0;
        ShotsFired = 0;
        TotalTargetsShot = 0;
        BadTargetsHit = 0;
        GoodTargetsHit = 0;

        Debug.Log("Stats should Be reset, CurrentLevel: " + CurrentLevel + " ShotsFired: " + ShotsFired);

    }



    //Disabling the shot
    public void DontShoot()
    {
        CanShoot = false;
        Debug.Log("Shhot Has been Disabled");
    }


    public void DoShoot()
    {
        CanShoot = true;
        Debug.Log("Shot Has been re-enabled");
    }

}
