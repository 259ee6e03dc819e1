using UnityEngine;

/// <summary>
/// A row of UI objects, such as the end screen's stars.
/// </summary>
public class GroupUi : MonoBehaviour {

    public GameObject[] group;

    /// <summary>
    /// Shows the first n objects and hides the rest.
    /// </summary>
    public void change(int n)
    {
        for (int i = 0; i < group.Length; i++)
        {
            group[i].SetActive(i < n);
        }
    }
}
