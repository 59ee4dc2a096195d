/*
 * Target that, on its first ray hit, sends AddTimeHit to the main camera, plays its explode
 * animation and a random gunshot clip, and then removes itself.
 */
using UnityEngine.UI;
using UnityEngine;

public class TargetAddTime : MonoBehaviour
{
    public Animator DestoryAnimations;

    //audio
    public AudioClip[] GunshotSounds;
    public Collider Target;
    
    //checks
    private bool BeenHit = false;
    

    public GameObject Shoot;

    void Awake()
    {
        // Kept off until the hit so the explode animation does not run early.
        DestoryAnimations.enabled = false;


        

    }

    void HitByRay()
    {
        if (BeenHit == false)
        {
            //enable the animations and stuff

            DestoryAnimations.enabled = true;

            Camera.main.SendMessage("AddTimeHit");
            BeenHit = true;

            //sound
            GameObject soundPlayer = new GameObject("Sound");
            soundPlayer.transform.position = transform.position;
            int n = Random.Range(0, GunshotSounds.Length);
            var gunShotSilencer = soundPlayer.AddComponent<AudioSource>();
            gunShotSilencer.clip = GunshotSounds[n];
            // A spatial blend of 0 plays the sound in 2D with no distance falloff. The holder
            // object is destroyed after 0.5 seconds, which cuts off longer clips.
            gunShotSilencer.spatialBlend = 0f;
            gunShotSilencer.Play();

            DestoryAnimations.Play("TargetExplode");

            // Removing the collider at once lets later rays pass through during the 1.5-second
            // delay.
            Destroy(Target);
            Destroy(soundPlayer, .5f);
            Destroy(this.gameObject, 1.5f);

        }

    }
}
