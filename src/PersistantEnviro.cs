using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one set of environment objects alive across scene loads.
/// </summary>
public class PersistantEnviro : MonoBehaviour
{
    /// <summary>
    /// Static, so the list outlives every scene load for as long as the game runs.
    /// </summary>
    public static List<PersistantEnviro> _enviroList = new List<PersistantEnviro>();
    private void Awake() // Keep the first instance across scenes and destroy duplicates
    {
        if (!_enviroList.Exists(enviro => enviro.name == name))
        {
             _enviroList.Add(this);
             DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }
}
