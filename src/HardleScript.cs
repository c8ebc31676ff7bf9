using UnityEngine;
using UnityEngine.UI;

public class HardleScript : MonoBehaviour {
	Slider life;
	bool touchingHardle;
	bool isDead;
	public GameObject CrashSound;
	// Use this for initialization
	void Start () {
		life = GameObject.FindGameObjectWithTag ("Slider").GetComponent<Slider> ();
		touchingHardle = false;
		isDead = false;
	}
	
	// Update is called once per frame
	void Update () {
		// At zero life the body freezes at once, and the failed dialog appears two seconds later
		// through Dead.
		if (life.value<=0 && !isDead) {
			GetComponent<Rigidbody>().isKinematic = true;
			Invoke ("Dead", 2.0f);
			isDead = true;
		}

	}
	void OnCollisionEnter(Collision other){
		// touchingHardle takes one life point per contact; it clears only when a Hardle collision
		// ends.
		if (other.gameObject.tag == "Hardle" && !touchingHardle) {
			touchingHardle = true;
			Instantiate (CrashSound, transform.position, Quaternion.identity);
			life.value -= 1;
		}
	}
	void OnCollisionExit(Collision other){
		if (other.gameObject.tag == "Hardle" && touchingHardle) {
			touchingHardle = false;
			Debug.Log ("Hit out");
		}
	}
	void Dead(){
		isDead = true;
		GameObject.FindGameObjectWithTag ("Canvas").GetComponent<UIScript> ().Dia_Failed ();
	}
}
