/*
 * Shows the Canvas UIScript success dialogue once, when a Player-tagged collider enters.
 */
using UnityEngine;

public class CameBackWithHarv : MonoBehaviour {

	bool check;
	void Start()
	{
		check = false;
	}

	void Update() {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && !check)
		{
			GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Success();
			// Latch so later entries do nothing.
			check = true;
		}
	}
}
