using UnityEngine;

/// <summary>
/// Ends a real-money purchase once the Java side has answered.
/// </summary>
public class IAPpay : MonoBehaviour
{
    public static IAPpay iPay;

    private void Awake()
    {
        iPay = this;
    }

    /// <summary>
    /// Grants the avatar at the front, the one that was paid for.
    /// </summary>
    public void GetCharacter()
    {
        CharacterActivation.CA.Buy();
    }

    /// <summary>
    /// Tells the player that the payment did not go through.
    /// </summary>
    public void Not()
    {
        Plugin_Miririo.Message("支付未完成");
    }
}
