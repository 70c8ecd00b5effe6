/*
 * Clicking this object's collider returns to the scene named start.
 */
using UnityEngine;

public class ctos : MonoBehaviour {

	void OnMouseDown () 
	{
		
		Application.LoadLevel("start");
	}
	
	void Start () {
	
	}
	void Update () {}
}
