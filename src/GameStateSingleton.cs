using UnityEngine;

/// <summary>
/// Keeps the player's avatars, the current avatar and the coin balance in PlayerPrefs, so that purchases and
/// the choice survive a restart. An avatar id is the carousel child's name.
/// </summary>
public class GameStateSingleton : MonoBehaviour
{
    // "chicken" is owned and current from the start: it is the one avatar that has no price.
    private const string DefaultAvatar = "chicken";

    private static GameStateSingleton _instance;
    [SerializeField]
    private int _startingCoins;

    /// <summary>
    /// Found on first use, so that scripts can reach it from their own Awake.
    /// </summary>
    public static GameStateSingleton Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<GameStateSingleton>();
            return _instance;
        }
    }

    /// <summary>
    /// The balance until the first purchase is the starting amount.
    /// </summary>
    public int Coins
    {
        get
        {
            var saved = PlayerPrefs.GetString("Coins");
            return saved == string.Empty ? _startingCoins : int.Parse(saved);
        }
        set { PlayerPrefs.SetString("Coins", value.ToString()); }
    }

    public bool IsAvatarBought(string id)
    {
        return id == DefaultAvatar || PlayerPrefs.GetString("Bought_" + id) == "1";
    }

    public void BuyAvatar(string id)
    {
        PlayerPrefs.SetString("Bought_" + id, "1");
    }

    public string GetCurrentAvatar()
    {
        var id = PlayerPrefs.GetString("CurrentAvatar");
        return id == string.Empty ? DefaultAvatar : id;
    }

    public void SetCurrentAvatar(string id)
    {
        PlayerPrefs.SetString("CurrentAvatar", id);
    }
}
