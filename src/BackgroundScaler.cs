using UnityEngine;



public class BackgroundScaler : MonoBehaviour {



    // ViewPort vectors.

    private Vector3 v3ViewPort;

    private Vector3 v3BottomLeft;

    private Vector3 v3TopRight;



    private bool m_hasSetup = false;



    // Use this for initialization

    void Start ()

    {

        SetupScaler();

	}



    /// <summary>
    /// Scales the object to fill Camera.main's view at its own depth. It runs once per instance.
    /// </summary>
    public void SetupScaler()

    {

        if(!m_hasSetup)

        {

            // This is a local z, but the view is measured at that distance from Camera.main, so
            // the fit is only exact when the two match.
            float zDistance = transform.localPosition.z;

            v3ViewPort.Set(0.0f, 0.0f, zDistance);

            v3BottomLeft = Camera.main.ViewportToWorldPoint(v3ViewPort);

            v3ViewPort.Set(1.0f, 1.0f, zDistance);

            v3TopRight = Camera.main.ViewportToWorldPoint(v3ViewPort);

            // Right minus left, so a view 10 units wide gives an x scale of 10. z scale is set to
            // the distance.
            transform.localScale = new Vector3(

                v3TopRight.x - v3BottomLeft.x,

                v3TopRight.y - v3BottomLeft.y,

                zDistance);

          m_hasSetup = true;

        }

    }

}
