using UnityEngine;

public class HudCameraScript : MonoBehaviour {
	public Transform[] targets;
	public Vector3 offSet;

	[HideInInspector]
	public Transform target;

	void Start () {
		ChangeTarget();
	}

	// Follows the target every frame; disabled, the camera stays where it is.
	void Update () {
		transform.position = target.position + offSet;
	}

	// PlayerPrefs "camera" picks the target: 0 the first cow, 1 the second.
	public void ChangeTarget(){
		target = targets[PlayerPrefs.GetInt("camera")];
	}
}
