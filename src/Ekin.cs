/*
 * Fills a trailer's load from a harvester's store while the harvester's Boru collider is inside
 * this trigger. The load level is the local y of the first child, mirrored into trailerDepo and
 * the doluluk slider. ekinmod holds the crop type, and the trailer takes the harvester's crop only
 * when it matches or the trailer is empty. Pipe smoke runs while loading and stops otherwise or on
 * exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ekin : MonoBehaviour {

	public Slider doluluk;
	public float trailerDepo;

	float doldurulacak;
	GameObject harvester;

	public Material wheat;
	public Material misir;

	bool canLoad;

	public string ekinmod;

	/// <summary>
	/// Upper bound on the child's local y, the full level.
	/// </summary>
	public float maxCapacity = 5f;

	void Start () {
		canLoad = false;
		ekinmod = "none";
	}
	

	void Update () {

	
		// Each frame while the pipe is over the trailer, moves 0.0015 from the harvester store
		// into the trailer if the crop matches or the trailer is empty, and keeps that crop.
		if (transform.GetChild (0).localPosition.y < maxCapacity && canLoad == true && harvester.GetComponent<Harvest> ().depo > 0) {
			if (harvester.GetComponent<Harvest> ().mod == ekinmod || ekinmod == "none") {
					// Adds 0.0015 per frame: from empty, reaching 5 takes about 3334 frames, and
					// the harvester store drops by the same amount.
					transform.GetChild (0).transform.localPosition += new Vector3 (0f, 0.0015f, 0f);
					ekinmod = harvester.GetComponent<Harvest> ().mod;
					trailerDepo = transform.GetChild (0).localPosition.y;
				harvester.GetComponent<Harvest> ().depo -= 0.0015f;
				doluluk.GetComponent<Slider>().value = trailerDepo;

				} else {
					trailerDepo = transform.GetChild(0).localPosition.y;
				
				if (harvester != null) {
					
					harvester.transform.parent.FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().Stop ();
					harvester.transform.parent.FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().enableEmission = false;
					


					}


				
			}
				
		} else {
			// Also reached when canLoad is false; canLoad is tested before harvester is read, so a
			// null harvester is not dereferenced in the condition.
			trailerDepo = transform.GetChild(0).localPosition.y;

			if (harvester != null) {
							
				harvester.transform.parent.FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().Stop ();
				harvester.transform.parent.FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().enableEmission = false;
							}




		}


		// Under 0.2 the crop type resets to none each frame, so a nearly empty trailer accepts any
		// crop.
		if (trailerDepo < 0.2f) {
			ekinmod = "none";
		}
	
	
	}


	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "Boru") {
			canLoad = true;
			// The Harvest component is found under the pipe's grandparent.
			doldurulacak = col.gameObject.transform.parent.transform.parent.transform.GetComponentInChildren<Harvest>().depo;
			harvester = col.gameObject.transform.parent.transform.parent.transform.GetComponentInChildren<Harvest>().gameObject;
				if (doldurulacak > 0) {
					if (harvester.GetComponent<Harvest> ().mod == ekinmod || ekinmod == "none") {
									ekinmod = harvester.GetComponent<Harvest> ().mod;
							harvester.transform.parent.FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().Play ();


							harvester.transform.parent.FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().enableEmission = true;
							if (ekinmod == "wheat") {
									transform.GetChild (0).GetComponent<Renderer> ().material = wheat;

							} else if (ekinmod == "misir") {
									transform.GetChild (0).GetComponent<Renderer> ().material = misir;
						
							}


						}
				}
		}

		}


	void OnTriggerExit(Collider colex){
		// Any collider leaving ends loading, not only the pipe.
		if (harvester != null) {
			harvester.transform.parent.FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().Stop ();
			harvester.transform.parent.FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().enableEmission = false;
		}
		harvester = null;
		doldurulacak = 0;
		canLoad = false;


	}
}
