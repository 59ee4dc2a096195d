/*
 * Activates the Play Games platform on Start and signs the local user in. A successful callback
 * sets CheckGoogleLogin, so later calls do nothing; a failure only logs and leaves the method able
 * to try again.
 */
using GooglePlayGames;

using UnityEngine;

using UnityEngine.SocialPlatforms;



public class DataHelper : MonoBehaviour

{
    bool CheckGoogleLogin;

    bool IsConnectedToGoogleServices;

    // Use this for initialization

    void Start()

    {
        GooglePlayGames.PlayGamesPlatform.Activate();

        if (CheckGoogleLogin == false)
        {



            ConnectToGoolgleServices();
        }
    }



    public void ConnectToGoolgleServices()
    {
        if (CheckGoogleLogin == false)
        {
            Social.localUser.Authenticate((bool success) => {

                if (success == true)
                {
                    IsConnectedToGoogleServices = success;
                    CheckGoogleLogin = true;
                }
                else
                {
                    Debug.Log("Checked Google and couldnt sign in");


                }


            });
        }
    }
}
