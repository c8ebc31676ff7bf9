/*
 * Counts PloughPatch-tagged colliders touched by this object's trigger and reveals each one's
 * mesh. Once the count equals levelHardness, it calls Dia_Success on the Canvas-tagged object's
 * UIScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class PloughScript: MonoBehaviour
{
   public GameObject[] ploughs ;
   public UIScript GameController;

   [HideInInspector]
   public int check;

   public int levelHardness;

   void Start()
	{
	check=0;

         for(int i=0; i<ploughs.Length;i++){
			ploughs[i].GetComponent<MeshRenderer>().enabled = false ;
        }
	}

	void Update()
	{
	// Exact equality, so this runs every frame while the counts match.
	if(check == levelHardness){
		GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Success();
	}
	}


	// Ploughing

	void OnTriggerStay (Collider other)
	{
		
		if(other.gameObject.tag == "PloughPatch"){
			// Retagging keeps each patch from being counted twice.
			other.gameObject.tag = "Untagged";
			other.gameObject.GetComponent<MeshRenderer>().enabled = true;
			check++;
			Debug.Log(check);

		}


	}



}
