using UnityEngine;

/// <summary>
/// The sound manager. It lives across scenes, so CheckGameManager makes only one.
/// </summary>
public class Sonman : MonoBehaviour {

    public static Sonman me { get; private set; }

    void Awake()
    {
        me = this;
        DontDestroyOnLoad(gameObject);
    }
}
