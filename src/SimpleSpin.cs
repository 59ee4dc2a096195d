/*
 * Spins the object each frame about every axis whose flag is set, at speed degrees per second; X
 * turns about Vector3.left, the reverse of positive X.
 */
using UnityEngine;

public class SimpleSpin : MonoBehaviour
{

    public bool X;
    public bool Y;
    public bool Z;
    public float speed = 10f;

    // Update is called once per frame
    void Update()
    {
        if(X == true)
        transform.Rotate(Vector3.left, speed * Time.deltaTime);

        if (Y == true)
            transform.Rotate(Vector3.up, speed * Time.deltaTime);

        if (Z == true)
            transform.Rotate(Vector3.forward, speed * Time.deltaTime);
    }
}
