using UnityEngine;
using UnityEngine.UI;

public class HardleScript : MonoBehaviour {
	Slider life;
	bool check;
	bool check2;
	public GameObject CrashSound;
	// Use this for initialization
	void Start () {
		life = GameObject.FindGameObjectWithTag ("Slider").GetComponent<Slider> ();
		check = false;
		check2 = false;
	}
	
	// Update is called once per frame
	void Update () {
		// At zero life the body freezes at once, and the failed dialog appears two seconds later
		// through Dead.
		if (life.value<=0 && !check2) {
			GetComponent<Rigidbody>().isKinematic = true;
			Invoke ("Dead", 2.0f);
			check2 = true;
		}

	}
	void OnCollisionEnter(Collision other){
		// The check flag takes one life point per contact; it clears only when a Hardle collision
		// ends.
		if (other.gameObject.tag == "Hardle" && !check) {
			check = true;
			Instantiate (CrashSound, transform.position, Quaternion.identity);
			life.value -= 1;
		}
	}
	void OnCollisionExit(Collision other){
		if (other.gameObject.tag == "Hardle" && check) {
			check = false;
			Debug.Log ("Hit out");
		}
	}
	void Dead(){
		check2 = true;
		GameObject.FindGameObjectWithTag ("Canvas").GetComponent<UIScript> ().Dia_Failed ();
	}
}
