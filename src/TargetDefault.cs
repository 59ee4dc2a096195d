/*
 * Standard required target worth 10 points. Its first ray hit sends RequiredTargetHit to the main
 * camera, plays the explode animation, disables its collider and removes the object after five
 * seconds.
 */
using UnityEngine.UI;
using UnityEngine;

public class TargetDefault : MonoBehaviour
{
    public Animator DestoryAnimations;

    public Collider Target;
    
    //checks
    private bool BeenHit = false;
    

    private int TargetValue = 10;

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
            Camera.main.SendMessage("RequiredTargetHit", TargetValue);
            BeenHit = true;

            DestoryAnimations.Play("TargetExplode");
            Target.enabled = false;
            Destroy(this.gameObject, 5);

        }


    }
}
