using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Counts the UI targets hit; TargetHit buttons find it by the name "TargetCounter".
/// </summary>
public class TargetCounter : MonoBehaviour
{
    public Text tTargetsHit;
    private int TargetsHit;

    void TargetHit()
    {
        TargetsHit++;
        tTargetsHit.text = TargetsHit.ToString();
    }
}
