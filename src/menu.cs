using UnityEngine;

public class menu : MonoBehaviour {

	public GameObject fakebutton;
	void Awake () {
	   
		// Keeps fakebutton alive across scene loads, so it appears in later levels too.
		DontDestroyOnLoad (this.fakebutton);
	}
	void Start () {
	
	}
	void OnMouseDown () {

		Debug.Log ("click");
		Application.LoadLevel ("level1scale");
	}
		
	
	// Update is called once per frame
	void Update () {}
}
