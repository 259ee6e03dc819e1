using UnityEngine;

/// <summary>
/// The state of a character (the player or a bot) or of a vehicle part.
/// </summary>
public class info : MonoBehaviour {

    public bool bot;
    public bool dead;
    public Animator meca;

    /// <summary>
    /// Gives back full life. dead is left as it is.
    /// </summary>
    public void heal()
    {
        GameManager.me.Calcul(cc.Player_life);
    }
}
