using UnityEngine;

/// <summary>
/// Each frame it casts the same downward ray. On first reaching a parking2-tagged collider, it
/// spawns the second cow into the trailer and hands the car and trailer to physics. It then hides
/// both joysticks and the back objects, activates the main camera and c, sets IsCowsLoaded and
/// deactivates itself.
/// </summary>
public class CowRay2 : MonoBehaviour {
	
	RaycastHit hit;
	public GameObject FirstCow;
	public GameObject SecondCow;
	public GameObject CowToIns;
	public GameObject Car;
	public GameObject Trailer;

	bool check;
	void Start()
	{
		check = false;
		IsCowsLoaded = false;
	}

	public GameObject c;
	public GameObject joystic1;
	public GameObject joystic2;
	public GameObject mainCamera;
	public GameObject[] back;

	/// <summary>
	/// False from Start until the second cow has been placed.
	/// </summary>
	public bool IsCowsLoaded;

	void Update()
	{
		Vector3 up = transform.TransformDirection(Vector3.up);
		
		Debug.DrawRay(transform.position+Vector3.up, -up, Color.red);
		
		if (Physics.Raycast(transform.position+Vector3.up, -up, out hit, 5.0f))
		{
			Debug.Log(hit.transform.name);
			
			if (hit.collider.tag =="parking2" && !check)
			{

				GameObject newCow = Instantiate(CowToIns,
				                                SecondCow.transform.position,Quaternion.identity);
				newCow.transform.parent = Trailer.transform;

				// Clearing isKinematic lets physics move the car and trailer again.
				Car.GetComponent<Rigidbody>().isKinematic = false;
				Trailer.GetComponent<Rigidbody>().isKinematic = false;

				joystic1.SetActive(false);
				joystic2.SetActive(false);
				mainCamera.SetActive(true);
				check = true;

				foreach (GameObject g in back)
				{
					g.SetActive(false);
				}
				IsCowsLoaded = true;
				c.SetActive(true);
				gameObject.SetActive(false);
			}
		}
	}

}
