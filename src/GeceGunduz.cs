/*
 * Turns this object one degree about its local x axis per frame.
 */
using UnityEngine;

public class GeceGunduz : MonoBehaviour {

	float timer = 10f;
	void Start () {
	}
	
	void Update () {
		gameObject.transform.Rotate (1f, 0, 0);
	
	}
}
