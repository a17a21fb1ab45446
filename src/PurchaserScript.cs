using UnityEngine;

/// <summary>
/// Pays for the avatar at the front, by the name and price that CharacterActivation last showed.
/// </summary>
public class PurchaserScript : MonoBehaviour
{
    private const string CoinPrice = "金币*";

    /// <summary>
    /// A "￥" price is real money, paid through the Java side, which grants the avatar through IAPpay. A coin
    /// price is taken from the balance, and nothing is bought when the balance is short.
    /// </summary>
    public void Buy()
    {
        if (CharacterActivation._pricetext.StartsWith("￥"))
        {
            Plugin_Miririo.Instance.Buy(CharacterActivation._nametext, true);
        }
        else if (CharacterActivation._pricetext.StartsWith(CoinPrice))
        {
            int cost = int.Parse(CharacterActivation._pricetext.Substring(CoinPrice.Length));
            if (GameStateSingleton.Instance.Coins < cost)
            {
                Plugin_Miririo.Message("金币不足");
                return;
            }
            GameStateSingleton.Instance.Coins -= cost;
            CharacterActivation.CA.Buy();
        }
    }
}
