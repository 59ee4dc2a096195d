/*
 * Shop page that tracks which custom target and which background are equipped. Start gathers the
 * children of CustomTargetParent and BackgroundParent into CustomTargetTag and BackgroundTag in
 * hierarchy order. It then reads the saved indexes and sends LoadThisTexture or LoadThisBackground
 * to the child at each index. Selecting an item hides every overlay in its array, shows the one at
 * the chosen index and saves that index at once.
 */
using UnityEngine;

public class ShopScreen : MonoBehaviour
{
    public int[] BackgroundPrice;
    public int[] TargetPriceTeir;

    /// <summary>
    /// These are static, so all ShopScreen instances share the equipped indexes.
    /// </summary>
    private static int iEquipedTarget;
    private static int iEquippedBackground;

    //Targets
    public GameObject[] CustomTargetTag;
    private int count;
    //backgrounds
    public GameObject[] BackgroundTag;
    private int bgcount;

    [Header("This is the parent of all the Backgrounds")]
    public GameObject BackgroundParent;
    public GameObject[] BackgroundEnabledOverlay;

    [Header("This is the parent of all the Targets in the StorePage")]
    public GameObject CustomTargetParent;
    public GameObject[] EnabledOverlay;

    private int EquipedTarget;
    private int EquippedBackground;

    void Start()
    {

        //count each to get the total number
        count = 0;
        // The first pass only counts the children so the array can be sized; the second pass fills
        // it.
        foreach (Transform child in CustomTargetParent.transform)
        {
            count += 1;
        }
        //Get all the objects and store them in array
        CustomTargetTag = new GameObject[count];

        count = 0;
        foreach (Transform child in CustomTargetParent.transform)
        {
            CustomTargetTag[count] = child.gameObject;
            count += 1;
        }


        //backgrounds
        bgcount = 0;
        foreach (Transform child in BackgroundParent.transform)
        {
            bgcount += 1;
        }
        //Get all the objects and store them in array
        BackgroundTag = new GameObject[bgcount];

        bgcount = 0;
        foreach (Transform child in BackgroundParent.transform)
        {
            BackgroundTag[bgcount] = child.gameObject;
            bgcount += 1;
        }



        // An unsaved key reads as 0, which selects the first child. Saved indexes must be below
        // each parent's child count.
        iEquipedTarget = PlayerPrefs.GetInt("EquipedTarget");
        LoadLastTarget();

        iEquippedBackground = PlayerPrefs.GetInt("EquipedBackground");
        LoadLastBackground();

    }



    void EnableTargetOverlay(int ItemNumber)
    {
        //First remove all other enabled overlays of the target
        foreach (GameObject TargetOverlay in EnabledOverlay)
        {
            // All overlays are cleared first, so at most one shows afterwards even if several were
            // active.
            TargetOverlay.SetActive(false);
        }

        iEquipedTarget = ItemNumber;
        // ItemNumber indexes EnabledOverlay and must lie within that array.
        EnabledOverlay[ItemNumber].SetActive(true);
        SaveEquipedTarget();

    }

    void EnableBackgroundOverlay(int ColorNumber)
    {
        //first remove all enabled backgrounds
        foreach (GameObject BackgroundOverlay in BackgroundEnabledOverlay)
        {
            BackgroundOverlay.SetActive(false);
        }

        iEquippedBackground = ColorNumber;
        BackgroundEnabledOverlay[ColorNumber].SetActive(true);
        SaveEquipedBackground();
    }



    void SaveEquipedTarget()
    {
        PlayerPrefs.SetInt("EquipedTarget", iEquipedTarget);
        PlayerPrefs.Save();
    }

    void SaveEquipedBackground()
    {
        PlayerPrefs.SetInt("EquipedBackground", iEquippedBackground);
        PlayerPrefs.Save();
    }







    void LoadLastTarget()
    {
        CustomTargetTag[iEquipedTarget].SendMessage("LoadThisTexture");

    }
    void LoadLastBackground()
    {
        BackgroundTag[iEquippedBackground].SendMessage("LoadThisBackground");
    }



}
