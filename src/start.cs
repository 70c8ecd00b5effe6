/*
 * Clicking this object's collider loads the scene named mains.
 */
using UnityEngine;

public class start : MonoBehaviour {

	void OnMouseDown () 
	{
		
		Application.LoadLevel("mains");

	}
	
	void Start () {
		
	}
	void Update () {}
}
