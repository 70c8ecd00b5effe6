/*
 * Drives a side-scrolling player through a CharacterController. While grounded, each frame reads
 * the horizontal axis, plays the arrow-key animations and handles jumps. While airborne, it steers
 * at 1.45 times speed. It then applies accumulated gravity through md, and collisions reported
 * during those Move calls change scenes. Awake needs door assigned, since it reads that object's
 * scale.
 */
using UnityEngine;

public class char8 : MonoBehaviour {
	public float speed;
	public float jspeed;
	public float gravity;

	private CharacterController c;
	public Animator a;
	public GameObject door;
	private Vector3 md = Vector3.zero;
	private Vector3 mdg = Vector3.zero;
	public float scalecx;
	public float scalecy;
	public float scalecz;


	void Awake () {
		scalecx = door.transform.localScale.x;
		scalecy = door.transform.localScale.y;
		scalecz = door.transform.localScale.z;

		a = GetComponent<Animator> ();
		c = GetComponent<CharacterController> ();
	}


	void Update(){
		if (c.isGrounded) {
			md = new Vector3 (Input.GetAxis ("Horizontal"), 0, 0);
			c.Move (md * speed * Time.deltaTime);
			
			if(Input.GetKey(KeyCode.RightArrow)){
				a.StopPlayback();
				a.Play("player_right");
			}
			if(!Input.GetKey (KeyCode.LeftArrow)&& !Input.GetKey(KeyCode.RightArrow)){
				md = new Vector3(0,0,0);
				a.StopPlayback();
				a.Play("player_idle");
			}
			if(Input.GetKey (KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow)){
				md = new Vector3(0,0,0);
				a.StopPlayback();
				a.Play("player_idle");
			}
			if(Input.GetKey (KeyCode.LeftArrow)){
				a.StopPlayback();
				a.Play("left");
			}
			
			// This check comes after the resets to zero, so a jump pressed with no arrow held
			// still keeps its upward speed.
			if (Input.GetKeyDown (KeyCode.UpArrow)) {
				md.y=jspeed;
			}
			
			if(Input.GetKeyUp(KeyCode.RightArrow)){
				a.StopPlayback();
				a.Play("player_idle");
			}
			if(Input.GetKeyUp (KeyCode.LeftArrow)){
				a.StopPlayback();
				a.Play("player_idle");
			}
		} 
		
		if(!c.isGrounded){
			mdg = new Vector3 (Input.GetAxis ("Horizontal"),0,0);
			mdg *= speed * 1.45f;
			c.Move (mdg * Time.deltaTime);
		}
		
		// md.y builds up only while airborne, because grounded frames rebuild md with y 0. With
		// gravity 20 and 0.02 s frames it drops by 0.4 each frame, so a jspeed of 8 peaks after 20
		// frames.
		md.y -=  gravity * Time.deltaTime;
		c.Move (md * Time.deltaTime);

	}
	void OnControllerColliderHit(ControllerColliderHit hit) {
		if(hit.gameObject.tag == "Respawn"){
			Application.LoadLevel(0);
		}
		if(hit.gameObject.name== "end"){
			Application.LoadLevel("level9gravity");
		}
		if(hit.gameObject.tag == "Finish" && Input.GetKeyDown(KeyCode.Space)){
			Application.LoadLevel(0);
		}
		if(hit.gameObject.tag == "Finish" && scalecy>0 && scalecy <=0){
		}

	}

}
