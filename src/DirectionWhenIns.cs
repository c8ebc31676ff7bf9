/*
 * Turns the object 270 degrees about its own Y axis once, when it starts.
 */
using UnityEngine;

public class DirectionWhenIns : MonoBehaviour
{
    void Start()
    {
        transform.Rotate(0, 270, 0);//向きを変える
	}
	void Update()
    {
	
	}
 }
