using UnityEngine;

/// <summary>
/// The menu screen. ready is set when a billing answer has come back.
/// </summary>
public class Menu : MonoBehaviour {

    public static Menu me { get; private set; }
    public bool ready;

    void Awake()
    {
        me = this;
    }
}
