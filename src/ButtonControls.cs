/*
 * Routes a pressed UI button, chosen by its own object name, to the matching action on the vehicle
 * that currently holds VehicleCam, or saves the game. After a save, Update shows the GameSaved
 * panel for three seconds and then hides it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonControls : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	float timer;



	public void OnPointerDown (PointerEventData eventData){
		if (transform.name == "Boru") {
			// The vehicle root is two levels above VehicleCam, so the button acts on whichever
			// vehicle the camera is on.
			GameObject.Find ("VehicleCam").transform.parent.parent.FindChild ("HarvesterBody").GetComponent<Boru> ().BoruAc ();
		} else if (transform.name == "Harvester") {
			GameObject.Find ("VehicleCam").transform.parent.parent.FindChild ("HarvesterBody").GetComponent<Boru> ().Bicaklar ();
		} else if (transform.name == "Trailer") {
			GameObject.Find ("VehicleCam").transform.parent.parent.GetComponentInChildren<Trailer> ().TrailerOpen ();
		} else if (transform.name == "Planter") {
			GameObject.Find ("VehicleCam").transform.parent.parent.GetComponentInChildren<Planter> ().EkinDegis ();
		} else if (transform.name == "Save") {
			GameObject.Find ("Gamelog").GetComponent<SaveSystem>().Save();
			timer = 3f;
			GameObject.Find("Gamelog").GetComponent<ReklamInterstitial>().Reklamlar();
		}
	}
	public void OnPointerUp (PointerEventData eventData){


	}



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	if (timer > 0) {
			timer -= Time.deltaTime;
			GameObject.Find ("RCCCanvas").transform.FindChild ("GameSaved").gameObject.SetActive(true);

			// Hides the panel only on the frame the timer first drops to zero or below.
			if (timer <= 0) {
				GameObject.Find ("RCCCanvas").transform.FindChild ("GameSaved").gameObject.SetActive(false);

			}
		
		}

	
	}
}
