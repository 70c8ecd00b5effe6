/*
 * Glides this object toward the last left-click point at speed units per second, keeping its own z
 * so it stays in its plane.
 */
using UnityEngine;

public class tele : MonoBehaviour {
	private Vector3 target;
	public float speed = 1.5f;
	public float scalecx;
	public float scalecy;
	public float scalecz;
	
	public GameObject door;
	private CharacterController c;
	void Awake () {
		scalecx = door.transform.localScale.x;
		scalecy = door.transform.localScale.y;
		scalecz = door.transform.localScale.z;
		
		c = GetComponent<CharacterController> ();
	}
	void Start () {
		target = transform.position;
	}
	
	void Update () {
		
		if (Input.GetMouseButtonDown (0)) {
			
			target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			target.z=transform.position.z;
		}
		// MoveTowards never overshoots: a speed of 1.5 with 0.02 s frames moves 0.03 units per
		// frame until the target is reached.
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
		
	
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit) {
		
				
				
				
	
	}
	
}
