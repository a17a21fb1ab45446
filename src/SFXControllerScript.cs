using UnityEngine;

/// <summary>
/// Plays the screen's sound effects by name.
/// </summary>
public class SFXControllerScript : MonoBehaviour
{
    public static SFXControllerScript Instance;

    [SerializeField]
    private AudioSource[] _effects;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Each effect is an AudioSource on an object named after it, such as "play" or "select".
    /// </summary>
    public void Play(string effectName)
    {
        foreach (var effect in _effects)
            if (effect.name == effectName)
                effect.Play();
    }
}
