/*
 * Player controller for the level ending at "level6friction". It moves, jumps and animates in the
 * same way as the other player scripts. A collision with "Respawn" reloads scene 0, "end"
 * advances, and touching "hbutton" removes door. Awake needs door, an Animator and a
 * CharacterController present, and the components are fetched there rather than taken from the
 * inspector.
 */
using UnityEngine;
using System;

public class char5 : MonoBehaviour {
	public float speed;
	public float jspeed;
	public float gravity;
	private Vector3 md = Vector3.zero;
	private Vector3 mdg = Vector3.zero;
	private CharacterController g;
	public Animator a;
	public GameObject door;
	public String temp;
	public string pass = string.Empty;
	public float scalecx;
	public float scalecy;
	public float scalecz;

	void Awake () { 
		scalecx = door.transform.localScale.x;
		scalecy = door.transform.localScale.y;
		scalecz = door.transform.localScale.z;
		a = GetComponent<Animator>();
		// Update uses g every frame, so this object must carry a CharacterController.
		g = GetComponent<CharacterController>();
	}
		
	void Update () {
		if (g.isGrounded){
			md = new Vector3(Input.GetAxis("Horizontal"), 0 , 0);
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
		}
		if(g.isGrounded == false){
			mdg = new Vector3(Input.GetAxis("Horizontal"), 0 , 0);
			// For example, speed 5 gives 7.25 units per second of air control at a full axis.
			mdg *= speed * 1.45f;
			g.Move( mdg * Time.deltaTime );
		}
		// Gravity is subtracted on every frame, grounded or not; the grounded branch resets y
		// before this step.
		md.y -= gravity * Time.deltaTime;
		g.Move (md * Time.deltaTime);
	}

	void OnControllerColliderHit(ControllerColliderHit hit){
		if(hit.gameObject.tag == "Respawn"){
			Application.LoadLevel(0);
		}
		if(hit.gameObject.name == "end"){
			Application.LoadLevel("level6friction");
		}
		if(hit.gameObject.name == "hbutton"){
			Destroy (door);
		}	
	}
}
