using UnityEngine;

public class fakebutton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Loads the scene after the current one in build order.
	/// </summary>
	void OnMouseDown () {
		Debug.Log ("ALIVE");
		Application.LoadLevel(Application.loadedLevel+1);
	}

	// Update is called once per frame
	void Update () {}
}
