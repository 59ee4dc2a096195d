using UnityEngine.UI; // Required for UI Elements

using UnityEngine.SceneManagement;

using UnityEngine;



public class LoadNextScene : MonoBehaviour

{

    public Button LoadScene;



    // Use this for initialization

    void Start()

    {

        LoadScene.onClick.AddListener(TaskOnClick);

    }

    void TaskOnClick()
    {
        // Loads the next scene in Build Settings order, so the build order decides the
        // destination.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
 

   
}
