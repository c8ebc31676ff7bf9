/*
 * Start disables hud and hides wheat. Level3Button then shows wheat, hides the button, waits
 * firstWait seconds and shows MudOnTruck, and after secondWait more seconds it calls
 * GameController.GameSuccess.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level3 : MonoBehaviour {

	public MyGameController GameController;
	public HudCameraScript hud;
	public GameObject button;
	public GameObject wheat;
	public GameObject MudOnTruck;
	public int firstWait;
	public int secondWait;

	// Use this for initialization
	void Start () {
		// Only the component is disabled; its GameObject stays active.
		hud.enabled = false;
		wheat.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Level3Button(){
		StartCoroutine (GameWin());
	}

	IEnumerator GameWin(){
		wheat.SetActive(true);
        button.SetActive(false);

                //wait for x seconds
        yield return new WaitForSeconds(firstWait);

        
            MudOnTruck.SetActive(true);
            // This is a chained coroutine, so success comes firstWait + secondWait seconds after
            // the press, e.g. 2 + 3 = 5 seconds.
            StartSuccessWait();
            
        
	
    }
void StartSuccessWait(){
	StartCoroutine(SuccessAfterWait()); 
	}
	
IEnumerator SuccessAfterWait(){
   
        //wait for x seconds
    yield return new WaitForSeconds(secondWait);
    GameController.GameSuccess();
    
}
}
