using UnityEngine;

public class LoadAnimalFood : MonoBehaviour {
	public Transform p1;
	public Transform p2;
	public Transform p3;
	public Transform p4;
	public Transform p5;
	public GameObject AnimalFood;
	public GameObject Button;
	public GameObject Trailer; //loaded food is childed to the trailer
	private bool check;	// Added so that it will check whether we have to load it or not!


	// Use this for initialization
	void Start () {
		check = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnTriggerEnter(Collider other){
		// Check makes loading happen only once; player and trailer are frozen so they stay in
		// place while the button is shown.
		if (other.gameObject.tag == "Player" && !check ) {
			other.gameObject.GetComponent<Rigidbody>().isKinematic = true; // kinematic of player set to true
			Trailer.GetComponent<Rigidbody>().isKinematic = true; //Trailer set to kinematic
			Button.SetActive (true);
			check = true; // Now loading is on for the first time!
		}
	}

	public void ButtonPressed(){
		// Load is invoked by name, so renaming the method breaks this call without a compile
		// error.
		Button.SetActive (false);
		Invoke ("Load",0.5f); // button click calls the function after half a second
	}

	void Load(){
		// One sack is placed at each of p1 to p5.
		GameObject AF = Instantiate (AnimalFood, p1.position, Quaternion.identity);
		// Parenting keeps the sacks riding on the trailer when it moves.
		AF.transform.parent = Trailer.transform; // setting parent so that whole thing moves on the trailer!
		GameObject AF2 = Instantiate (AnimalFood, p2.position, Quaternion.identity);
		AF2.transform.parent = Trailer.transform;
		GameObject AF3 = Instantiate (AnimalFood, p3.position, Quaternion.identity);
		AF3.transform.parent = Trailer.transform;
		GameObject AF4 = Instantiate (AnimalFood, p4.position, Quaternion.identity);
		AF4.transform.parent = Trailer.transform;
		GameObject AF5 = Instantiate (AnimalFood, p5.position, Quaternion.identity);
		AF5.transform.parent = Trailer.transform;
		// Success comes 1.5 s after loading, so 2 s after the button press.
		Invoke("LevelCompleted",1.5f);
	}
	void LevelCompleted(){ // function calls UI success panel!
		GameObject.FindGameObjectWithTag ("Canvas").GetComponent<UIScript> ().Dia_Success ();
	}
}
