using System;
using UnityEngine;

/// <summary>
/// Maps each avatar id to the name that CharacterActivation shows it under.
/// </summary>
public class AvatarData : MonoBehaviour
{
    [Serializable]
    public class Entry
    {
        public string Id;
        public string Name;
    }

    [SerializeField]
    private Entry[] _entries;

    /// <summary>
    /// Null for an id that has no entry.
    /// </summary>
    public string GetAvatarName(string id)
    {
        foreach (var entry in _entries)
            if (entry.Id == id)
                return entry.Name;
        return null;
    }
}
