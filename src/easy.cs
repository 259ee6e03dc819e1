using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level controller, one per level scene. It holds the level's score and items, and ends the level
/// once, on escape or when its time is up, by bringing up the end-of-level screen.
/// </summary>
public class easy : MonoBehaviour {

    public static easy me { get; private set; }
    public string info = "";
    public info scriptplayer;
    public bool youwin;
    public int score;
    public int score_distance;
    public int combo;
    public int bot_nombre;
    public List<GameManager.Stuff> inpot;
    public bool isfinish;
    public int invoke_finish;
    public GameObject car;

    void Awake()
    {
        me = this;
    }

    void Start()
    {
        if (invoke_finish != 0)
        {
            Invoke("ffinish", invoke_finish);
        }
    }

    /// <summary>
    /// The level's time is up: it is won when the player is still alive.
    /// </summary>
    void ffinish()
    {
        youwin = !scriptplayer.dead;
        finish("time");
    }

    public void finish(string why)
    {
        if (isfinish)
        {
            return;
        }
        Debug.Log("Finish " + why);
        isfinish = true;
        // The level's time stops with it; Ending.Retry starts it again.
        CancelInvoke("ffinish");
        Instantiate(Resources.Load("Ending"));
    }
}
