using UnityEngine;

/// <summary>
/// Made once from the "AudioPlayer" prefab by LoadBackgroundAudio and kept across scenes; plays the
/// background music, muted when "iGameMuted" is 1. Settings sends it MuteAudio and UnMuteAudio.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    private AudioSource Music;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Music = GetComponent<AudioSource>();
        Music.mute = PlayerPrefs.GetInt("iGameMuted") == 1;
        Music.Play();
    }

    void MuteAudio()
    {
        Music.mute = true;
    }

    void UnMuteAudio()
    {
        Music.mute = false;
    }
}
