using UnityEngine;
using UnityEngine.UI;

public class BenzinDoldur : MonoBehaviour {

	public GameObject buton;

	public GameObject vehiclecam;
	GameObject vehicle;
	public bool canfill;
	
	public Slider benzindol;
	public bool ispressed;

	void Start () {
	
	}
	

	void Update () {
	
		// Each frame while the button is held, the vehicle is in range and money lasts, 1 money buys
		// 0.015 fuel. The check is <=, so fuel can end up to one step above maxbenzin.
		if (canfill && ispressed && vehicle.GetComponent<RCCCarControllerV2>().benzin <= vehicle.GetComponent<RCCCarControllerV2>().maxbenzin && vehiclecam.GetComponent<GameLog>().money > 0) {
			vehiclecam.GetComponent<GameLog>().money -= 1;
			vehicle.GetComponent<RCCCarControllerV2>().benzin += 0.015f;
			benzindol.value = vehicle.GetComponent<RCCCarControllerV2>().benzin;
		} else {
			// Also stops the pump sound when the tank is full, even though ispressed stays true.
			gameObject.GetComponent<AudioSource>().Stop();
		}
	
	
	}

	void OnTriggerEnter (Collider col){
		if (col.gameObject.tag == "Tractor" || col.gameObject.tag == "Harvester") {
			canfill = true;
			vehicle = col.gameObject;
			buton.SetActive (true);
			Debug.Log (vehicle.name);
		}
	}

	/// <summary>
	/// Runs for any collider leaving, not only vehicles, and resets the pump state.
	/// </summary>
	void OnTriggerExit (Collider col){
		vehicle = null;
			buton.SetActive (false);
		ispressed = false;
			canfill = false;
		gameObject.GetComponent<AudioSource> ().Stop ();
	}

	public void OnClick(){
		ispressed = true;
		gameObject.GetComponent<AudioSource> ().Play ();
	}
}
