/*
 * Publishes the LevelManager that awoke last through a static field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Null until some LevelManager's Awake has run.
    /// </summary>
    public static LevelManager _instance;
    void Awake()
    {
        _instance = this;
    }
}
