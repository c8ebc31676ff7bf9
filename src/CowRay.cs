/*
 * Each frame it casts a short ray down from just above the object. On first landing over a
 * parking1-tagged collider, it spawns a cow into the trailer, switches joysticks and the camera
 * preference, then hides the spot and itself.
 */
using UnityEngine;

public class CowRay : MonoBehaviour
{
	
	RaycastHit hit;

	public GameObject joystic1;
	public GameObject joystic2;
	public GameObject cow2;
	void Start()
	{
		// FindGameObjectWithTag finds only active objects, so this must run while the Canvas is
		// still active.
		GameObject.FindGameObjectWithTag("Canvas").SetActive(false);
		PlayerPrefs.SetInt("camera",0);
		Time.timeScale = 1.0f;
	}

	public string IdleAnim;


	public GameObject CowToIns;
	public GameObject FirstCow;
	public GameObject Trailer;
	void Update()
	{
		Vector3 up = transform.TransformDirection(Vector3.up);
		
		Debug.DrawRay(transform.position+Vector3.up, -up, Color.red);
		
		// The ray starts one unit above the pivot along the object's local down axis.
		if (Physics.Raycast(transform.position+Vector3.up, -up, out hit, 5.0f))
		{
			Debug.Log(hit.transform.tag);
			
			if (hit.collider.tag =="parking1")
			{
				GameObject newCow = Instantiate(CowToIns,
				                                FirstCow.transform.position,Quaternion.identity);
				newCow.transform.parent = Trailer.transform;
				
				cow2.SetActive(true);
				PlayerPrefs.SetInt("camera",1);
				joystic1.SetActive(false);
				joystic2.SetActive(true);
				
				gameObject.GetComponent<GUIFirstDirect>().enabled = false;
				GetComponent<Animation>().Play(IdleAnim);
				
				
				
				// There is no flag here, so hiding the spot and this object is what stops a second
				// spawn.
				hit.collider.gameObject.SetActive(false);
				
				GameObject.FindWithTag("cowcamera").SendMessageUpwards("ChangeTarget");
				gameObject.SetActive(false);
			}
		}
	}
}
