/*
 * Runs the end-of-level screen. Start hides the other canvases, resets the player's animation, may
 * remove GameController-tagged objects and bot roots, then after wait seconds shows the menu and
 * starts the finish, debug, pub and, optionally, Star coroutines. finish totals the score, pays
 * money and gems, keeps the best score, moves inlevel on after a win, then saves. Retry and
 * change_scene do nothing until debug sets active_end 1.5 seconds later. Retry either restores the
 * hidden canvases and removes this screen, or reloads the level scene.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


using System.Collections.Generic;
using System.Linq;



public class Ending : MonoBehaviour
{

    public delegate void FastEvent(int gg);
    /// <summary>
    /// Static, so handlers from any object receive the value passed to doatk.
    /// </summary>
    public static event FastEvent onatk;
  public  GameObject menu;
  
    [Header("text_info")]
    public bool txt_level;
    public bool txt_score;

    public CountdownTimer CDtimer;
    public bool get_plus_gros_temps;
    public Vector2 Random_Bonus;
    public bool destroy_boss;
    [Header("restart")]
    public bool reset_score = false;
    public bool restart_level = true; public bool hide_canvas =true;
    public bool win_money_and_gem = true;

    public float wait;
    public int ilvl = 0;

    public string ifwin;
    public string iflose;

    public bool boost_end = false;
    public Text fin_score;
 
    private bool end = false;
    private bool active_end = false;
    public bool SuperStar;
    public AudioSource Audio_star;
    public GroupUi GStar;

    public AudioSource son_win;
    public AudioSource son_los;

    public bool player_dead = false;

    public System.Collections.IEnumerator doatk( int gg)
    {
        if (onatk != null)
        {
            onatk(gg);
        }
        yield return new WaitForSeconds(0);
    }
    /// <summary>
    /// player_dead is read after autre has already healed the player and reset the animator.
    /// </summary>
    IEnumerator Start () {
     
        autre();
        if (easy.me.scriptplayer != null)
        {
            if (easy.me.scriptplayer.dead == true)
            {
                player_dead = true;
            }
        }
        yield return new WaitForSeconds(wait);
        menu.SetActive(true);
     
        // Started by name, so these strings must match the method names.
        StartCoroutine("finish");
        StartCoroutine("debug");
        StartCoroutine("pub");
        if (SuperStar)
        {

            StartCoroutine("Star");
           
        }
     

    }



   /// <summary>
   /// The canvases hidden by autre, which Retry turns back on.
   /// </summary>
   public List<Canvas> Canva;
    public bool destroy_gameController = false;
    public void autre() {
        menu.SetActive(false);
        fin_score.text = "Loading";
        CDtimer = FindObjectOfType<CountdownTimer>();
        Debug.Log(" Start ENDING" );
        if (invo.me != null)
        {
            invo.me.tryquit();

        }
        if (hide_canvas)


        {
            // FindObjectsOfType returns only active objects, so canvases that were already hidden
            // are not collected and are not restored later.
            Canva = new List<Canvas>(FindObjectsOfType<Canvas>());
            Canva = Canva.Where(canvas => canvas.gameObject != this.gameObject).ToList();
            foreach (var item in Canva)
            {
                item.gameObject.SetActive(false);
            }
        }
        easy.me.scriptplayer.heal();
         easy.me.scriptplayer.meca.SetBool("dead", false);
        easy.me.scriptplayer.meca.Play("idle");
        if (destroy_gameController)
        {
            GameObject[] GameController = GameObject.FindGameObjectsWithTag("GameController");
            foreach (var item in GameController)
            {
                Destroy(item);
            }
        }
        if (destroy_boss)
        {
            // Destroys the whole root hierarchy of each info marked as a bot.
            List<info> bots = new List<info>(FindObjectsOfType<info>());

            bots = bots.Where(EnemyChar => EnemyChar.bot == true).ToList();
            foreach (var item in bots)
            {
                if (item.bot == true)
                {
                    Destroy(item.transform.root.gameObject);
                }
            }
        }

    }


/// <summary>
/// Because Start already waited wait seconds before starting this, the stars appear about twice
/// wait after the screen loads.
/// </summary>
IEnumerator Star()
    {
        // The level just played, read before finish() moves inlevel on, and wrapped by the list size.
        int star_level = GameManager.me.inlevel % GameManager.me.lvl_star.Count;
        if (easy.me.youwin == true)
        {
            // A win adds one star to this level.
            GameManager.me.lvl_star[star_level] += 1;
        }
        yield return new WaitForSeconds(wait);
         // Lights stars 1 to 5 at 0.15-second intervals, up to the level's count: 3 stars give
         // change(1), change(2) and change(3), each with a sound.
         for (int i = 1; i < 6; i++)
        {

            yield return new WaitForSeconds(0.15f);
            if (GameManager.me.lvl_star[star_level] >= i)
            {
                Audio_star.Play();
                GStar.change(i);
            }

        }
        yield return new WaitForSeconds(0.15f);
        yield return new WaitForSeconds(0.15f);
        yield return new WaitForSeconds(0.15f);

    }

    void Update()
    {

        if (active_end == true)
        {
          
        }
    }

    public void Retry()
    {
        fin_score.text = "Loading";
        // A dead player always gets a full scene reload.
        if (player_dead == true)
        {
            restart_level = true;
        }
        if (active_end == false)
        {
            return;
        }
        if (!restart_level)
        {

            foreach (var item in Canva)
            {
                if (item != null)
                {
                    item.gameObject.SetActive(true);
                }
            }
            GameManager.me.pub_ready = true;
            easy.me.isfinish = false;
            // Schedules ffinish again after invoke_finish seconds, unless that delay is zero.
            if (easy.me.invoke_finish != 0)
            {
                easy.me.Invoke("ffinish", easy.me.invoke_finish);
            }
            // Destroy takes effect at the end of the frame, so the rest of this method still runs.
            UnityEngine.Object.Destroy(gameObject);
            
            if (reset_score)
            {
                easy.me.score = 0;
                easy.me.combo = 0;
            }

            if (easy.me.car != null)
            {
                foreach (var info in easy.me.car.GetComponentsInChildren<info>())
                {
                    info.dead = false;
                }
            }

          for (int d = 0; d < easy.me.bot_nombre; d++)
            {
            }
         
        }
        else
        {
            Debug.Log("Change Reload");
            // After a win, finish has already advanced inlevel, so this loads the next level:
            // winning level 2 loads LevelTable[3 % LevelTable.Length].
            SceneManager.LoadScene(GameManager.me.LevelTable[GameManager.me.inlevel% GameManager.me.LevelTable.Length]);
        }
    }


    public void change_scene()
    {

        fin_score.text = "Loading";
        if (active_end == false)
        {
            return;
        }
        Debug.Log("Change Scene");
        SceneManager.LoadScene("Menu");
    }
    IEnumerator finish()
    {
        // end makes the scoring run only once.
        if (end == false)
        {

            end = true;
            yield return new WaitForSeconds(0.25f);

            int fscore = easy.me.score + easy.me.score_distance;
            if (easy.me.inpot.Count != 0)
            {
                foreach (var item in easy.me.inpot)
                {
                    fscore = fscore + item.score;
                }
            }
            


            GameManager.me.ilvl = GameManager.me.ilvl + ilvl;
            // A total of zero or below is raised to 10, so money, gems and the best score always
            // gain something.
            if (fscore <= 0)
            {
                fscore = 10;
            }
            // This local hides the ifwin field, which stays unchanged.
            string ifwin = "Good Game";
            if (easy.me.youwin == true)
            {
                // The bonus goes into easy.me.score after fscore was totalled, so it is not part
                // of this screen's total.
                easy.me.score += (int)Random.Range(Random_Bonus.x, Random_Bonus.y);
                ifwin = "You Win";
                if (son_win != null)
                {
                    son_win.Play();
                }
            } else if (son_los!=null)
            {
                son_los.Play();
            }
            Debug.Log("GameManager.me.inlevel" + GameManager.me.inlevel);
            if (txt_level == true)
            {
                ifwin += "\nLevel " + GameManager.me.inlevel.ToString();
            }

         if (CDtimer != null)
            {
                ifwin += "\nTime " + string.Format("{0}:{1}", CDtimer.m_seconds, (int)CDtimer.m_miliseconds);

                // Seconds and milliseconds are joined as digits: 12 and 345 display as "12:345"
                // and add 12345 when get_plus_gros_temps is set.
                string tm = string.Format("{0}{1}", CDtimer.m_seconds, (int)CDtimer.m_miliseconds);
                int num = int.Parse(tm);
                if (get_plus_gros_temps)
                {
                    fscore = fscore + num;
                }

            }

            if (txt_score == false)
            {
                fin_score.text = ifwin + "\n";
            }
            else {

                // The best is shown before the update below, so it is the previous best.
                fin_score.text = ifwin + "\n" + fscore + "\nBest: " + GameManager.me.lvl[GameManager.me.inlevel% GameManager.me.lvl.Count] ;

            }
            if (win_money_and_gem)
            {
                GameManager.me.money = GameManager.me.money + fscore;
                GameManager.me.gemme = GameManager.me.gemme + fscore;
            }
           
           
         

            if (fscore > GameManager.me.lvl[GameManager.me.inlevel % GameManager.me.lvl.Count])
            {

                GameManager.me.lvl[GameManager.me.inlevel % GameManager.me.lvl.Count] = fscore;
            }
            
          

            // Runs after the best score is stored, so the score is filed under the level just
            // played.
            if (easy.me.youwin == true)
                {
                    GameManager.me.inlevel++;
                }


            yield return new WaitForSeconds(1.5f);
            // Started on GameManager, so the save keeps running even after this screen is
            // destroyed.
            GameManager.me.StartCoroutine("saveProgress");
        }
    }


    /// <summary>
    /// Forces a garbage collection, then after 1.5 seconds enables Retry and change_scene.
    /// </summary>
    IEnumerator debug()
    {
        System.GC.Collect();
        yield return new WaitForSeconds(1.5f);
        active_end = true;

    }

    IEnumerator pub()
    {
        // Calls GameManager.Show_Pub half a second after the menu appears.
        yield return new WaitForSeconds(0.5f);
        GameManager.me.Show_Pub();


    }
}
