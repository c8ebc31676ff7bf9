/*
 * Each frame casts a ray from the object's position plus offSet along its forward axis. It keeps
 * WheatGrain active only while that ray hits a collider tagged wheatplant within 2 units.
 */
using UnityEngine;

public class HarvesterFront : MonoBehaviour {
    RaycastHit hit;

    public Vector3 offSet, offSet2, offSet3;

    public GameObject WheatGrain;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Local forward is converted to world space, so the ray turns with the object.
        Vector3 fwd = transform.TransformDirection(Vector3.forward);


        Debug.DrawRay(transform.position + offSet, fwd*10, Color.red);

        if (Physics.Raycast(transform.position + offSet, fwd, out hit, 2)){
            Debug.Log(hit.collider.tag);
            if (hit.collider.tag == "wheatplant"){
                
                WheatGrain.SetActive(true);
                
            }
            else{
                WheatGrain.SetActive(false);
                
            }
            
        }
        else
        {
     
        WheatGrain.SetActive(false);
            
        }
    }
}
