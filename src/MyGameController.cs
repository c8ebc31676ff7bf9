/*
 * Shows the success dialog through the UIScript on the object tagged "Canvas".
 */
using UnityEngine;

public class MyGameController : MonoBehaviour {

	public void GameSuccess(){
		GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Success();
	}
}
