using UnityEngine;

/// <summary>
/// The marker on the current avatar.
/// </summary>
public class SelectorScript : MonoBehaviour
{
    /// <summary>
    /// Makes the selector a child of the avatar, so that it goes round the ring with it.
    /// </summary>
    public void AttachTo(Transform avatar)
    {
        transform.SetParent(avatar);
        transform.position = avatar.position;
    }
}
