/*
 * Player controller for the level ending at "level8knock". Update first handles grounded input,
 * then air control, then gravity, and OnControllerColliderHit reacts to the contacts produced by
 * those moves. "Respawn" and a Space press on "Finish" reload scene 0. Continued contact with
 * "Finish" lowers door's height 0.02 per hit until it is destroyed.
 */
using UnityEngine;

public class char7 : MonoBehaviour {
	public float speed;
	public float jspeed;
	public float gravity;
	private Vector3 md = Vector3.zero;
	private Vector3 mdg = Vector3.zero;
	private CharacterController g;
	public Animator a;
	public GameObject door;
	public float scalecx;
	public float scalecy;
	public float scalecz;

	void Awake () { 
		scalecx = door.transform.localScale.x;
		scalecy = door.transform.localScale.y;
		scalecz = door.transform.localScale.z;
		a = GetComponent<Animator>();
		g = GetComponent<CharacterController>();
	}
		
	void Update () {
		if (g.isGrounded){
			md = new Vector3(Input.GetAxis("Horizontal"), 0 , 0);
			// Moving here, before the key checks, means this frame's move happens even when the
			// checks below zero md.
			g.Move( md * speed * Time.deltaTime );
			if(Input.GetKey("right")){
				a.StopPlayback();
				a.Play("player_right");
			}
			if(Input.GetKey("left") == false && Input.GetKey("right") == false){
				md = new Vector3(0,0,0);
				a.StopPlayback();
				a.Play("player_idle");
			}
			if(Input.GetKey("left") == true && Input.GetKey("right") == true){
				md = new Vector3(0,0,0);
				a.StopPlayback();
				a.Play("player_idle");
			}
			if(Input.GetKey("left")){
				a.StopPlayback();
				a.Play("left");
			}
			if(Input.GetKeyDown(KeyCode.UpArrow)){
				md.y = jspeed;
			}
			if(Input.GetKeyUp("right")){
				a.StopPlayback();
				a.Play("player_idle");
			}
			if(Input.GetKeyUp("left")){
				a.StopPlayback();
				a.Play("player_idle");
			}
		}
		if(g.isGrounded == false){
			mdg = new Vector3(Input.GetAxis("Horizontal"), 0 , 0);
			mdg *= speed * 1.45f;
			g.Move( mdg * Time.deltaTime );
		}
		md.y -= gravity * Time.deltaTime;
		g.Move (md * Time.deltaTime);
	}

void OnControllerColliderHit(ControllerColliderHit hit){
	if(hit.gameObject.tag == "Respawn"){
		Application.LoadLevel(0);
	}
	if(hit.gameObject.name == "end"){
		Application.LoadLevel("level8knock");
	}
	// GetKeyDown is true only on the frame Space goes down, so it counts only if that frame's move
	// also hits "Finish".
	if(hit.gameObject.tag == "Finish" && Input.GetKeyDown(KeyCode.Space)){
		Application.LoadLevel(0);
	}
	if(hit.gameObject.tag == "Finish"){
		if(scalecy > 0f){
			door.transform.localScale = new Vector3(scalecx, scalecy, scalecz);
			scalecy -= 0.02f;
			Debug.Log(door.transform.localScale.y);
			// scalecy can go slightly below zero through float rounding, and the <= test still
			// catches that.
			if(scalecy <= 0f){
				Destroy(door);
			}
		}
	}
}
}
