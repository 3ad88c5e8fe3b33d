/*
 * Keeps the camera on the object carrying PlayerMovement. Start places the camera at that object's
 * x and y with z -10, and every frame the camera's Rigidbody2D is moved to it.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	private Transform focus;
	private Camera cam;
	private Rigidbody2D rb;
    private float camWidth, camHeight;

    // Use this for initialization
    void Start () {
		focus = GameObject.FindObjectOfType<PlayerMovement>().transform;
		cam = GetComponent<Camera>();
		rb = GetComponent<Rigidbody2D>();

        camHeight = cam.orthographicSize;
        camWidth = camHeight * cam.aspect;
        transform.position = new Vector3(focus.position.x, focus.position.y, -10);
    }
	
	// Update is called once per frame
	void Update () {
		// MovePosition takes a Vector2, so only x and y follow the target.
		rb.MovePosition (focus.position);
	}
}
