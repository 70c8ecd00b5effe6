/*
 * Destroys darwaza on exactly the second click; later clicks do nothing.
 */
using UnityEngine;

public class knock : MonoBehaviour {
	public GameObject darwaza;
	public int count;
	void OnMouseDown () {
		count++;
		if (count == 2) {
			Destroy (darwaza);
		}

	}
	
	void Start () {
		
	}
	void Update () {}
}
