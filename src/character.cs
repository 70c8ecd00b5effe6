/*
 * Player controller for a level whose exit is a two-part door. Movement, jumping and gravity work
 * as in the other character scripts, while touching a Finish-tagged object lifts both door and
 * tdoor. Awake needs door assigned because it reads its scale. Respawn and Space on Finish reload
 * scene 0, and the object named end opens the next level.
 */
using UnityEngine;

public class character : MonoBehaviour {
	public float speed;
	public float jspeed;
	public float gravity;


	private Vector3 md = Vector3.zero;
	private Vector3 mdg = Vector3.zero;
	private CharacterController c;
	public Animator a;
	public GameObject door;
	public GameObject tdoor;
	public float scalecx;
	public float scalecy;
	public float scalecz;
	// Use this for initialization
	void Awake () {
		scalecx = door.transform.localScale.x;
		scalecy = door.transform.localScale.y;
		scalecz = door.transform.localScale.z;

		a = GetComponent<Animator> ();
		c = GetComponent<CharacterController> ();
	}

	// Update is called once per frame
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
			
			// The upward speed set here is used up by the shared gravity step after the grounded
			// block.
			if (Input.GetKeyDown (KeyCode.UpArrow)) {
				md.y=jspeed;
			}
			
			if(Input.GetKeyUp(KeyCode.RightArrow)){
				a.StopPlayback();
				a.Play("player_idle");
			}
			if(Input.GetKeyUp (KeyCode.LeftArrow)){
			}
		} 
		
		if(!c.isGrounded){
			mdg = new Vector3 (Input.GetAxis ("Horizontal"),0,0);
			mdg *= speed * 1.45f;
			c.Move (mdg * Time.deltaTime);
		}
		
		md.y -=  gravity * Time.deltaTime;
		c.Move (md * Time.deltaTime);

	}

	void OnControllerColliderHit(ControllerColliderHit hit) {
		if(hit.gameObject.tag == "Respawn"){
			Application.LoadLevel(0);
		}
		if(hit.gameObject.name== "end"){
			Application.LoadLevel("level3password");
		}

		if(hit.gameObject.tag == "Finish" && Input.GetKeyDown(KeyCode.Space)){
			Application.LoadLevel(0);
		}
		if(hit.gameObject.tag == "Finish" ){
			// Only tdoor's world height limits the lift. Both objects move 0.1 along their own
			// local y, so an unrotated tdoor starting at y 0 stops after about three contacts.
			Vector3 pos = tdoor.transform.position;
			if(pos.y<0.3){
				Debug.Log(tdoor.transform.position.y);
				door.transform.Translate(new Vector3(0f,0.1f,0f));
				tdoor.transform.Translate(new Vector3(0f,0.1f,0f));
			}
		}
	}
}
