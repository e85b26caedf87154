/*
 * Drains a trailer's crop load into silo stores while the trailer's Ekin trigger is inside this
 * zone and the trailer's canDrain flag is set. Each frame it lowers the load's first child by
 * 0.005 and credits the same amount to the silo's wheat or corn store. When draining halts, it
 * stops the particles and the sound.
 */
using UnityEngine;

public class Depolama : MonoBehaviour {

	public float depo;

	public bool canLoad;
	GameObject ekin;
	public GameObject bugdaySilo;


	void Start () {
		
		canLoad = false;
		ekin = null;
	}
	

	void Update () {
		if (ekin != null) {
			// The Trailer sits three parents above the Ekin object and the vehicle Rigidbody four
			// above; this code depends on that hierarchy.
			if (ekin.transform.GetChild (0).localPosition.y > 0 && canLoad && ekin.transform.parent.transform.parent.transform.parent.GetComponent<Trailer> ().canDrain) {
				ekin.transform.GetChild(0).transform.localPosition -= new Vector3(0f, 0.005f, 0f);
				if(ekin.GetComponent<Ekin>().ekinmod == "wheat"){
					bugdaySilo.GetComponent<Silolar>().bugdayDepo += 0.005f;
				}
				else if(ekin.GetComponent<Ekin>().ekinmod == "misir"){
					bugdaySilo.GetComponent<Silolar>().misirDepo += 0.005f;
				}
				
 ekin.GetComponent<Ekin>().trailerDepo -= 0.005f;
				if(ekin.GetComponent<Ekin>().trailerDepo <= 0){
					// Closes the trailer once it is empty, as TrailerOpen closes it, so the next press
					// opens it again.
					ekin.GetComponentInParent<Animation>().Play("Romork_Kapama");
					ekin.transform.parent.transform.parent.transform.parent.GetComponent<AudioSource>().Play();
					ekin.transform.parent.transform.parent.transform.parent.GetComponent<Trailer>().canPlay = true;
					ekin.transform.parent.transform.parent.transform.parent.GetComponent<Trailer>().canDrain = false;
				}
				if(GetComponent<AudioSource>().isPlaying == false){
					GetComponent<AudioSource>().Play(); }
				ekin.GetComponent<Ekin>().doluluk.value = ekin.GetComponent<Ekin>().trailerDepo;
				// Holds the vehicle still while draining; the else branch releases it.
				ekin.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Rigidbody> ().isKinematic = true;
			} else {
			 	
				ekin.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Rigidbody> ().isKinematic = false;
				ekin.transform.parent.transform.parent.transform.parent.FindChild("Dokulme").GetComponent<ParticleSystem>().Stop();
				ekin.transform.parent.transform.parent.transform.parent.FindChild("Dokulme").GetComponent<ParticleSystem>().enableEmission = false;
				GetComponent<AudioSource>().Stop();
				// Below 0.1 the load counts as empty and its crop type is cleared, so the trailer
				// can take a different crop.
				if(ekin.GetComponent<Ekin>().trailerDepo < 0.1f){
					ekin.GetComponent<Ekin>().ekinmod = "none";
				}
			}



		}
	}


	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "Ekin") {
			canLoad = true;
			ekin = col.gameObject;
		}
	}
	void OnTriggerExit(Collider col){
		if (col.gameObject.name == "Ekin") {
			// Leaving the zone does the same clean-up and clears canDrain, so draining does not
			// resume on return until that flag is set again.
			if(ekin.GetComponent<Ekin>().trailerDepo < 0.1f){
				ekin.GetComponent<Ekin>().ekinmod = "none";
			}
			canLoad = false;
			ekin.transform.parent.transform.parent.transform.parent.FindChild("Dokulme").GetComponent<ParticleSystem>().Stop();
			ekin.transform.parent.transform.parent.transform.parent.FindChild("Dokulme").GetComponent<ParticleSystem>().enableEmission = false;
				ekin.transform.parent.transform.parent.transform.parent.GetComponent<Trailer>().canDrain = false;
			ekin = null;
			GetComponent<AudioSource>().Stop();
		
		}
	}

}
