using UnityEngine;

/// <summary>
/// Sits on each carousel avatar and reports a tap on it.
/// </summary>
public class TapAvatarScript : MonoBehaviour
{
    public delegate void TapAvatar(Transform avatar);

    public static TapAvatar OnTapAvatar = delegate { };

    private void OnMouseDown()
    {
        OnTapAvatar(transform);
    }
}
