/*
 * Spins this object about Y and shows Dialouge while a Player-tagged collider stays in its
 * trigger. On btnYes it activates Plough, hides the dialogue and destroys itself.
 */
using UnityEngine;

public class IdlePloughRotate : MonoBehaviour {
    public GameObject Plough;
    public GameObject Dialouge;
    public bool isAttached;

    // Use this for initialization
    void Start () {
        isAttached = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Scaled by Time.deltaTime, so it turns 50 degrees per second at any frame rate.
        transform.Rotate(new Vector3(0,50*Time.deltaTime,0));
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Dialouge.SetActive(true);
        }
    }


    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Dialouge.SetActive(false);
        }
    }

    public void btnYes()
    {
        if (!isAttached)
        {
            //Equipped
            Debug.Log("Equipped");
            Plough.SetActive(true);
            isAttached = true;
            Dialouge.SetActive(false);
            // Destroying this object comes last, after Plough is active and Dialouge is hidden, so
            // its trigger can no longer reopen the dialogue.
            Destroy(this.gameObject);
        }
        else if(isAttached)
        {
            //de-Equipped
            Plough.SetActive(false);
            isAttached = false;
        }
    }

    public void btnNo()
    {
        Debug.Log("Not Equipped");
    }
    private void boxCollider()
    {
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
    }
}
