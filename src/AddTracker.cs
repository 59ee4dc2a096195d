using UnityEngine;

/// <summary>
/// Made once from the "AddTracker" prefab by LoadBackgroundAudio and kept across scenes; counts the
/// ads watched in PlayerPrefs "NumberOfAddsWatched".
/// </summary>
public class AddTracker : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void AddWatched()
    {
        PlayerPrefs.SetInt("NumberOfAddsWatched", PlayerPrefs.GetInt("NumberOfAddsWatched") + 1);
        PlayerPrefs.Save();
    }
}
