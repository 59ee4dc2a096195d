/*
 * Penalty target. Its first ray hit sends DeductTargetHit with 50 to the main camera, plays the
 * explode and XIn animations and a random 2D gunshot clip, vibrates the device, and removes the
 * object after one second.
 */
using UnityEngine.UI;
using UnityEngine;

public class TargetDeduct : MonoBehaviour
{
    public Animator DestoryAnimations;
    public Animator WrongX;

    //audio
    public AudioClip[] GunshotSounds;
    public Collider Target;
    
    //checks
    private bool BeenHit = false;
    
    int DeductTargetValue = 50;

    void Awake()
    {
        DestoryAnimations.enabled = false;
    }

    void HitByRay()
    {
        if (BeenHit == false)
        {
            //enable the animations and stuff

            DestoryAnimations.enabled = true;

            Camera.main.SendMessage("DeductTargetHit", DeductTargetValue);
            // Set right after reporting, so repeated rays within the one-second delay do not
            // deduct again; the collider is also destroyed below.
            BeenHit = true;

            //sound
            GameObject soundPlayer = new GameObject("Sound");
            soundPlayer.transform.position = transform.position;
            int n = Random.Range(0, GunshotSounds.Length);
            var gunShotSilencer = soundPlayer.AddComponent<AudioSource>();
            gunShotSilencer.clip = GunshotSounds[n];
            gunShotSilencer.spatialBlend = 0f;
            gunShotSilencer.Play();

            DestoryAnimations.Play("TargetExplode");
            WrongX.Play("XIn");

            Handheld.Vibrate();


            Destroy(Target);
            Destroy(soundPlayer, .5f);
            Destroy(this.gameObject, 1);

        }
    }
}
