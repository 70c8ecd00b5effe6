/*
 * Clicking this object's collider quits the running player application.
 */
using UnityEngine;

public class end : MonoBehaviour {

	void OnMouseDown () 
	{
	
		Application.Quit();
	}

	void Start () {

	}
	void Update () {}
}
