/*
 * Clicking this object's collider loads the scene named credits.
 */
using UnityEngine;

public class credits : MonoBehaviour {

	void OnMouseDown () 
	{
		Application.LoadLevel("credits");

	}
	
	void Start () {
		
	}
	void Update () {}
}
