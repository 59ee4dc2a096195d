/*
 * Settings panel that toggles game audio mute, clears saved data and plays its close animation.
 * The mute state lives both in iGameMuted and in the iGameMuted player preference. Each toggle
 * flips it, shows or hides MuteImg, sends MuteAudio or UnMuteAudio as a message to the object
 * named AudioPlayer(Clone), and saves the preference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public Image MuteImg;
    public Button btMute;
    private int iGameMuted;
    private GameObject AudioPlayer;
    public Button btSaveAndClose;
    public Animator aSettings;

    public Button btClearData;
   
    public Button btRestorePurcahse;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, so the game starts unmuted until a mute has been saved.
        iGameMuted = PlayerPrefs.GetInt("iGameMuted");
        if(iGameMuted == 1)
        {
            MuteImg.enabled = true;
        }

        btRestorePurcahse.interactable = false;
       
        btMute.onClick.AddListener(CheckMuteAudio);
        btClearData.onClick.AddListener(ClearAllData);
        btSaveAndClose.onClick.AddListener(SaveAndClose);

        AudioPlayer = null;
        StartCoroutine(GetComponentAfterWait());

    }

    IEnumerator GetComponentAfterWait()
    {
        yield return new WaitForSeconds(.5f);
        AudioPlayer = GameObject.Find("AudioPlayer(Clone)");
    }

    public void CheckMuteAudio()
    {
        // Looked up again on each click because MuteAudio and UnMuteAudio clear this reference
        // after use.
        AudioPlayer = GameObject.Find("AudioPlayer(Clone)");
        if (iGameMuted == 1)
        {
            UnMuteAudio();
        }
        else
        {
            MuteAudio();
        }
    }

    private void UnMuteAudio()
    {
        Debug.Log("The audio will be playing");
        iGameMuted = 0;
        MuteImg.enabled = false;
        AudioPlayer.SendMessage("UnMuteAudio");
        PlayerPrefs.SetInt("iGameMuted", iGameMuted);
        PlayerPrefs.Save();
        AudioPlayer = null;
    }

    private void MuteAudio()
    {
        Debug.Log(" The audio will be Muted");
        iGameMuted = 1;
        MuteImg.enabled = true;
        AudioPlayer.SendMessage("MuteAudio");
        PlayerPrefs.SetInt("iGameMuted", iGameMuted);
        PlayerPrefs.Save();
        AudioPlayer = null;
    }

    /// <summary>
    /// Performs the same toggle as the mute button.
    /// </summary>
    public void AudioPlayerCheckMute()
    {
        Debug.Log("AudioController triggered Checking Mute");
        AudioPlayer = GameObject.Find("AudioPlayer(Clone)");
        if (iGameMuted == 1)
        {
            UnMuteAudio();
        }
        else
        {
            MuteAudio();
        }
    }

    void SaveAndClose()
    {

        aSettings.Play("Close");
    }

    void ClearAllData()
    {
        // Removes every saved preference, including the mute flag, HighestLevel and the equipped
        // shop items that other scripts read.
        PlayerPrefs.DeleteAll();

    }

}
