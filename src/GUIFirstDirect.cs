using UnityEngine;

public class GUIFirstDirect : MonoBehaviour {
	public float speed;
	public float turnSpeed;

	// The joystick turns the cow about Y and walks it forward; disabled, the cow stands still.
	void Update () {
		transform.Rotate(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
		transform.position += transform.TransformDirection(Vector3.forward) * (Input.GetAxis("Vertical") * speed * Time.deltaTime);
	}
}
