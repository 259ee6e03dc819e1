using UnityEngine;

/// <summary>
/// A panel of the level; it closes when the level ends.
/// </summary>
public class invo : MonoBehaviour {

    public static invo me { get; private set; }

    void Awake()
    {
        me = this;
    }

    public void tryquit()
    {
        gameObject.SetActive(false);
    }
}
