/*
 * Player control with flippable gravity: gravc holds +1 or -1, and Up toggles it in the air or on
 * the ground. On the ground, Up also launches the player along the new sign. Touching a
 * Finish-tagged object shrinks door's height step by step until the door is destroyed. Respawn,
 * the object named end and Space on Finish change scene.
 */
using UnityEngine;

public class char9 : MonoBehaviour {
	public float speed;
	public float jspeed;
	public float gravity;

    public int gravc = 1;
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

			if (Input.GetKeyDown (KeyCode.UpArrow)) {
                // gravc is toggled before use so the launch follows the new direction: from gravc
                // 1, a jspeed of 8 gives md.y of -8, while gravity now raises it by gravity times
                // deltaTime each frame.
                gravc *= -1 ;
                md.y = jspeed*gravc;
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
            if (Input.GetKeyDown (KeyCode.UpArrow)) {
                gravc *= -1 ;
             }
			mdg = new Vector3 (Input.GetAxis ("Horizontal"),0,0);
			mdg *= speed * 1.45f;
			c.Move (mdg * Time.deltaTime);
		}
		
		md.y -=  gravity * Time.deltaTime * gravc;
		c.Move (md * Time.deltaTime);

	}
	void OnControllerColliderHit(ControllerColliderHit hit) {
		if(hit.gameObject.tag == "Respawn"){
			Application.LoadLevel(0);
		}
		if(hit.gameObject.name== "end"){
			Application.LoadLevel("level10invis");
		}
		if(hit.gameObject.tag == "Finish" && Input.GetKeyDown(KeyCode.Space)){
			Application.LoadLevel(0);
		}
		// The scale is applied before the 0.02 decrement, so a height of 1 takes about 50 reported
		// contacts. Several can come in one frame, since each Move call can report the hit.
		if(hit.gameObject.tag == "Finish" && scalecy>0){
			door.transform.localScale =new Vector3(scalecx,scalecy,scalecz);
			scalecy =scalecy - 0.02f;
			Debug.Log(door.transform.localScale.y);
			if(scalecy <= 0){
				Destroy(door);
			}
		}

	}

}
