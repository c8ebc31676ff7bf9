/*
 * Shows the success or failed dialog on request; nothing here hides them again.
 */
using UnityEngine;

public class UIScript : MonoBehaviour {
	public GameObject SuccessDialog;
	public GameObject FailedDialog;

	public void Dia_Success(){
		SuccessDialog.SetActive(true);
	}

	public void Dia_Failed(){
		FailedDialog.SetActive(true);
	}
}
