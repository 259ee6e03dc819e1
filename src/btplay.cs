using UnityEngine;

/// <summary>
/// A button that tells the listeners (ChangeLook) its number when it is clicked.
/// </summary>
public class btplay : MonoBehaviour {

    public delegate void ResetEvent(int number);
    public static event ResetEvent OnResest;
    public int number;

    public void click()
    {
        if (OnResest != null)
        {
            OnResest(number);
        }
    }
}
