using UnityEngine;
using UnityEngine.UI;

public class EkinDoldur : MonoBehaviour {

	public GameObject buton;
	

	public GameObject vehiclecam;
	GameObject planter;
	bool canfill;
	public bool ispressed;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		
		// Each frame while the button is held and money lasts, 1 money buys 0.005 seed; the <= check
		// allows one step past maxekin.
		if (canfill && ispressed && planter.GetComponent<Planter>().ekinmiktar <= planter.GetComponent<Planter>().maxekin && vehiclecam.GetComponent<GameLog>().money > 0) {
			vehiclecam.GetComponent<GameLog>().money -= 1;
			planter.GetComponent<Planter>().ekinmiktar += 0.005f;
			
				
				
		} else {
			gameObject.GetComponent<AudioSource> ().Stop ();
		}
		
		
	}
	
	void OnTriggerEnter (Collider col){
		if (col.gameObject.tag == "Planter") {
			canfill = true;
			planter = col.gameObject;
			buton.SetActive (true);
		}
	}
	
	/// <summary>
	/// Only the planter leaving resets the state, unlike the fuel pump.
	/// </summary>
	void OnTriggerExit (Collider col){
		if (col.gameObject.tag == "Planter") {
			canfill = false;
			planter = null;
		buton.SetActive (false);
		ispressed = false;
		gameObject.GetComponent<AudioSource> ().Stop ();
		}
	}
	
	public void OnClick(){
		ispressed = true;
		gameObject.GetComponent<AudioSource> ().Play ();
	}


}
