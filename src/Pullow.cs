/*
 * Cultivator attachment that repaints each Farm tile it touches with pMat, running smoke and sound
 * while doing so. On the first tile entered, it stops the tractor's engine, caps maxspeed at 4 and
 * restarts the engine a second later. girdimi blocks a repeat until exiting a Tarla collider
 * resets it, restores maxspeed 35 and stops the effects. Pressing K unhitches it.
 */
using UnityEngine;
using System.Collections;

public class Pullow : MonoBehaviour
{
	public Material pMat;
	float lastspeed;
	bool girdimi;
	float eskihiz;
		// Use this for initialization
		void Start ()
		{
		transform.FindChild("Smoke").GetComponent<ParticleSystem>().Stop();
		// Stopping the system and disabling emission together keep the smoke off until the first
		// Farm tile.
		transform.FindChild("Smoke").GetComponent<ParticleSystem>().enableEmission=false;
		
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.K)) {
						DetachPullow ();
				}
		
		}

		void OnTriggerEnter (Collider coll)
		{
		if (coll.gameObject.tag == "Farm") {
			eskihiz=transform.parent.GetComponent<RCCCarControllerV2>().maxspeed;
			coll.GetComponent<Renderer>().material=pMat;
			transform.FindChild("Smoke").GetComponent<ParticleSystem>().Play();
			transform.FindChild("Smoke").GetComponent<ParticleSystem>().enableEmission=true;
			if(!GetComponent<AudioSource>().isPlaying)
			{GetComponent<AudioSource>().Play();}
			if(!girdimi){
				transform.parent.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
				transform.parent.GetComponent<RCCCarControllerV2>().maxspeed=4f;
				StartCoroutine(Beklet(1f));
			}
				girdimi=true;

				
		}
		}
	IEnumerator Beklet(float saniye){
		yield return new WaitForSeconds(saniye);
		transform.parent.GetComponent<RCCCarControllerV2>().KillOrStartEngine(1);
	}
		void OnTriggerExit (Collider coll)
		{
		if (coll.gameObject.tag == "Tarla") {
			transform.parent.GetComponent<RCCCarControllerV2>().maxspeed=35f;
				transform.FindChild ("Smoke").GetComponent<ParticleSystem> ().Stop ();
				transform.FindChild ("Smoke").GetComponent<ParticleSystem> ().enableEmission = false;
				GetComponent<AudioSource> ().Stop ();
				
				girdimi = false;
		}
		}
	void DetachPullow ()
		{
		// The null check on the parent makes a K press harmless when nothing is hitched.
		if (transform.parent != null && transform.parent.tag == "Tractor") {
				transform.localPosition = new Vector3 (2f, -1.204f, -2f);
				transform.parent = null;
				GetComponent<Collider> ().isTrigger = false;
				GetComponent<Rigidbody> ().isKinematic = false;
				// Unhitched, so its AttachPoint can be hitched again.
				transform.FindChild("AttachPoint").GetComponent<Attacher>().isAttached = false;
		}
		}
}
