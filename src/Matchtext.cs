using UnityEngine.UI; // Required for UI Elements

using UnityEngine;



public class Matchtext : MonoBehaviour
{

    public Text TargetText;
    private Text SourceText;

    // Use this for initialization

    void Start()
    {
        SourceText = gameObject.GetComponent<Text>();
        UpdateText();

    }

    /// <summary>
    /// Copies the text once. Later changes to TargetText only show if this method runs again.
    /// </summary>
    void UpdateText()
    {
        SourceText.text = TargetText.text;
    }
}
