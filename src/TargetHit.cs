using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each click flips MyButton's enabled state and tells TargetCounter about a hit.
/// </summary>
public class TargetHit : MonoBehaviour //ASSIGN TO BUTTON THAT WAS HIT
{
    GameObject TargetCounter;
    public Button MyButton;

    // Start is called before the first frame update
    void Start()
    {

        TargetCounter = GameObject.Find("TargetCounter");

        Button btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(ButtonClicked);

    }

    void ButtonClicked()
    {
        // Toggled rather than cleared, so a second click enables it again.
        MyButton.enabled = !MyButton.enabled;
        TargetCounter.SendMessage("TargetHit");
    }

}
