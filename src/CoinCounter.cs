using UnityEngine.UI; // Required for UI Elements
using UnityEngine;

/// <summary>
/// Keeps the coins in PlayerPrefs "Coins" and shows them. Lives on the MainMenuController object.
/// </summary>
public class CoinCounter : MonoBehaviour
{
    public Text tCoins;
    [Header("Coins given for a finished reward ad")]
    public int RewardCoins = 100;

    /// <summary>
    /// Read from the save each time, so coins collected in a level count too.
    /// </summary>
    public int pTotalCoins
    {
        get { return PlayerPrefs.GetInt("Coins"); }
    }

    void Start()
    {
        ShowCoins();
    }

    public void PurcahseMade(int Price)
    {
        AddCoins(-Price);
    }

    void RewardAddWatched()
    {
        AddCoins(RewardCoins);
    }

    void AddCoins(int Amount)
    {
        PlayerPrefs.SetInt("Coins", pTotalCoins + Amount);
        PlayerPrefs.Save();
        ShowCoins();
    }

    void ShowCoins()
    {
        tCoins.text = pTotalCoins.ToString();
    }
}
