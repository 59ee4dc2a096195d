/*
 * Coin target that, on its first ray hit, sends CoinHit to the main camera and plays its explode
 * animation. It also plays a random 2D gunshot clip from a temporary object and removes itself
 * after four seconds.
 */
using UnityEngine.UI;
using UnityEngine;

public class TargetCoin : MonoBehaviour
{
    public Animator DestoryAnimations;

    //audio
    public AudioClip[] GunshotSounds;
    public Collider Target;
    
    //checks
    private bool BeenHit = false;
    

    public GameObject Shoot;
    private int TargetValue;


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

            Camera.main.SendMessage("CoinHit");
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

            // Removing the collider at once keeps later rays from hitting this coin during the
            // four-second removal delay.
            Destroy(Target);
            Destroy(soundPlayer, .5f);
            Destroy(this.gameObject, 4f);

        }


        // This check sits outside the BeenHit guard, so it runs on every HitByRay call while the
        // object is tagged RequiredTarget.
        if (this.gameObject.tag == "RequiredTarget")
        {
            Camera.main.SendMessage("RequiredTargetHit", TargetValue);
        }

    }
}
