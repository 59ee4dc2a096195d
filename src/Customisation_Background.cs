using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Shop entry for one background colour, a child of ShopScreen.BackgroundParent. Its unlock state is
/// saved in PlayerPrefs under ItemName, so every item needs its own name.
/// </summary>
public class Customisation_Background : MonoBehaviour
{
	[Header("You Must set the colour number Here")]
	public int ColorNumber;
	public Button btBackground;
	public Color BackgroundColor;
	public Material SharedMaterial;
	public string ItemName;
	public bool UnlockedByDefault;
	public GameObject Locked;
	public Animator aLocked;
	public Text tItemPrice;

	private int Price;
	private CoinCounter CoinCounter;
	private ShopScreen ShopScreen;

	void Start()
	{
		GameObject MainMenuController = GameObject.Find("MainMenuController");
		CoinCounter = MainMenuController.GetComponent<CoinCounter>();
		ShopScreen = MainMenuController.GetComponent<ShopScreen>();
		Price = ShopScreen.BackgroundPrice[ColorNumber];
		tItemPrice.text = Price.ToString();
		Locked.SetActive(!IsUnlocked());
		btBackground.onClick.AddListener(BackgroundPressed);
	}

	private bool IsUnlocked()
	{
		return UnlockedByDefault == true || PlayerPrefs.GetInt(ItemName, 0) == 1;
	}

	private void BackgroundPressed()
	{
		if (IsUnlocked() == false)
		{
			if (CoinCounter.pTotalCoins < Price)
			{
				aLocked.Play("Locked");
				return;
			}
			CoinCounter.PurcahseMade(Price);
			PlayerPrefs.SetInt(ItemName, 1);
			PlayerPrefs.Save();
			Locked.SetActive(false);
		}
		ShopScreen.SendMessage("EnableBackgroundOverlay", ColorNumber);
		LoadThisBackground();
	}

	private void LoadThisBackground()
	{
		// The material is shared, so every background that uses it takes this colour.
		SharedMaterial.color = BackgroundColor;
	}
}
