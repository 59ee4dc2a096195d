/*
 * On start, waits one second and then loads the scene named Level1, which must be in the build's
 * scene list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class ResetBackToLevel1 : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("ReloadLevel1");
    }


    IEnumerator ReloadLevel1()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Level1");
    }
}
