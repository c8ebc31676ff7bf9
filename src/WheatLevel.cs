using UnityEngine;
public class WheatLevel : MonoBehaviour
{
    public GameObject[] crops;

    public GameObject WheatGrain;

    public UIScript canvasScript;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Only active objects are found, so plants hidden below stop counting; with none left,
        // Dia_Success runs every frame.
        if (GameObject.FindGameObjectsWithTag("wheatplant").Length == 0)
        {
            canvasScript.Dia_Success();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "wheatplant")
        {

            other.gameObject.SetActive(false);
        }

    }
        
}
