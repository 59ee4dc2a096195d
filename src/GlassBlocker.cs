/*
 * Breakable glass panel that moves through damage stages each time a shot ray hits it. Every hit
 * plays a random smash clip. Hits one to three swap the visible glass model for the next stage and
 * turn on that stage's particle object; the third hit also disables the collider and schedules the
 * object's removal.
 */
using UnityEngine;

public class GlassBlocker : MonoBehaviour
{
    /// <summary>
    /// Counts the hits received; only the values 1, 2 and 3 change the stage.
    /// </summary>
    private int HitCount = 0;
    public Collider GlassCollider;
    private bool Destroyed = false;

    public AudioSource GlassSmash;
    public AudioClip[] GlassSmashClips;
    public ParticleSystem GlassParticle;


    public GameObject Glass1;
    public GameObject Glass2;
    public GameObject Glass3;
    public GameObject Glass4;

    public GameObject GlassParticle2;
    public GameObject GlassParticle3;
    public GameObject GlassParticle4;



    void HitByRay()
    {

        // Destroyed blocks any further hits during the three-second wait before removal.
        if (Destroyed == false)
        {
            HitCount += 1;

            int n = Random.Range(0, GlassSmashClips.Length);
            GlassSmash.clip = GlassSmashClips[n];
            GlassSmash.Play();

            if (HitCount == 1)
            {
                Glass1.gameObject.SetActive(false);
                Glass2.gameObject.SetActive(true);
                GlassParticle2.gameObject.SetActive(true);
            }
            if (HitCount == 2)
            {
                Glass2.gameObject.SetActive(false);
                Glass3.gameObject.SetActive(true);
                GlassParticle3.gameObject.SetActive(true);
            }

            if (HitCount == 3)
            {
                Glass3.gameObject.SetActive(false);
                Glass4.gameObject.SetActive(true);
                GlassParticle4.gameObject.SetActive(true);
                GlassCollider.enabled = false;

                Destroyed = true;

                Destroy(this.gameObject, 3f);
            }


        }
    }

}
