/*
 * Shop tile for one target texture. On Start it reads the unlock flag saved under ItemName and
 * looks up its price in ShopScreen's TargetPriceTeir by PriceTeir. It then wires its button either
 * to apply the texture or to attempt a purchase. A purchase with enough coins from CoinCounter
 * deducts the price, saves the flag as 1 and applies the texture. Too few coins plays the "Locked"
 * animation and sound instead. Applying writes TargetTexture to the shared material and messages
 * ShopScreen with ItemNumber.
 */
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine;

public class Customisation_TargetsTexture : MonoBehaviour
{
	[Header("You Must set the item number Here")]
	public int ItemNumber;
	public Button btTargetTextureX;
	public Texture2D TargetTexture;
	public Material SharedMaterial;
	[Header("Items Name")]
	public string ItemName;
	public Text tItemName;
	public GameObject gItemName;
	private int iItemUnlocked;
	public Text tItemPrice;
	[Space(10)]
	[Header("Price Teir (0,1,2)")]
	public int PriceTeir;
	private int Price;
	private CoinCounter CoinCounter;
	private GameObject MainMenuController;
	private int TotalCoins;
	private ShopScreen ShopScreen;
	private bool ItemUnlocked;
	public GameObject Locked;
	public bool UnlockedByDefault;

	private bool CostDeducted;

	public Animator aLocked;
	public bool LockedPlaying;
	public AudioSource LockedAudio;
	
	// Use this for initialization
	void Start()
	{
		// The default 0 means the item was never bought; UnlockItem writes 1 under the same key.
		iItemUnlocked = PlayerPrefs.GetInt(ItemName, 0);
		tItemName.text = ItemName;
		Locked.SetActive(true);
		aLocked.enabled = false;

		// Needs a scene object named exactly "MainMenuController" that carries both CoinCounter
		// and ShopScreen. GetPrices relies on ShopScreen being set here first.
		MainMenuController = GameObject.Find("MainMenuController");
		CoinCounter = MainMenuController.GetComponent<CoinCounter>();
		ShopScreen = MainMenuController.GetComponent<ShopScreen>();
		GetPrices();
		CheckUnlocked();

	}

	private void CheckUnlocked()
	{
		
		
		if (UnlockedByDefault == true)
		{
			
			btTargetTextureX.onClick.AddListener(ChangeTexture);
			Locked.SetActive(false);
			gItemName.SetActive(true);
			
			
		}
		else if (iItemUnlocked == 1)		
		{
			btTargetTextureX.onClick.AddListener(ChangeTexture);
			Locked.SetActive(false);
			gItemName.SetActive(true);
		}	
		else
		{
			btTargetTextureX.onClick.AddListener(CheckPurchase);
			Locked.SetActive(true);
		}
		
	}

	private void CheckPurchase()
	{
		TotalCoins = CoinCounter.pTotalCoins;
		// Equal coins are enough, so 50 coins buys a 50-coin item.
		if (TotalCoins >= Price)
		{
			UnlockItem();
		}
		else
		{
			LockedPlaying = true;
			aLocked.enabled = true;
			aLocked.Play("Locked");
			LockedAudio.Play();
		}
		
	}

	private void GetPrices()
	{
		Price = ShopScreen.TargetPriceTeir[PriceTeir];
		tItemPrice.text = Price.ToString();
	}

	private void UnlockItem()
	{
		iItemUnlocked = 1;
		btTargetTextureX.onClick.AddListener(ChangeTexture);
		// The price is taken at most once for this instance, however often UnlockItem runs.
		if (CostDeducted == false)
		{
			CoinCounter.PurcahseMade(Price);
			CostDeducted = true;
		}
		Locked.SetActive(false);
		gItemName.SetActive(true);
		PlayerPrefs.SetInt(ItemName, 1);
		PlayerPrefs.Save();
		ChangeTexture();
	}

	private void ChangeTexture()
	{
		ShopScreen.SendMessage("EnableTargetOverlay", ItemNumber);
		SharedMaterial.mainTexture = TargetTexture;
	}

	private void LoadThisTexture()
	{
		Debug.Log(this + "This Item was told to change its texture");
		SharedMaterial.mainTexture = TargetTexture;
	}
}
