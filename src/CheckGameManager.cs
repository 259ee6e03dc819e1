/*
 * Makes sure the GameManager and SonManager objects exist by instantiating their Resources prefabs
 * in Awake whenever their static me is null.
 */
using UnityEngine;

public class CheckGameManager : MonoBehaviour {

void Awake()
    {

        if (GameManager.me == null)
        {

            var managerGame = (GameObject)Instantiate(Resources.Load("GameManager"));
            managerGame.name = "GameManager";


        }
        if (Sonman.me == null)
        {

            var managerSonman = (GameObject)Instantiate(Resources.Load("SonManager"));
            managerSonman.name = "SonManager";
            managerSonman.SetActive(true);
           

        }
    }
	
}
