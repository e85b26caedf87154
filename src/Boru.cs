/*
 * Drives a harvester's pipe and cutter controls. BoruAc toggles the pipe between its open and
 * closed animations with a sound, and Bicaklar toggles cutting on and off. Update spins the blades
 * while cutting is on.
 */
using UnityEngine;

public class Boru : MonoBehaviour {

	bool canPlay;

	/// <summary>
	/// Static, so one flag is shared by every instance of this class.
	/// </summary>
	public static bool canHarvest;
	

	void Start () {
		transform.GetChild (0).FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().Stop ();
		transform.GetChild (0).FindChild ("Parçalar").FindChild ("Boru").FindChild ("Smoke").GetComponent<ParticleSystem> ().enableEmission = false;
		canPlay = true;
		canHarvest = false;
	}
	

	void Update () {
		// Rotates the blades 5 degrees around z each frame, so their speed follows the frame rate.
		if (canHarvest && gameObject.GetComponentInChildren<Harvest> ().gameObject.name == "HasatAleti(Clone)") {
			gameObject.transform.FindChild ("Capello_Quasar_F4").FindChild ("HasatAleti(Clone)").FindChild ("Bicaklar").transform.Rotate(0 ,0f,5f);

		}
		
	}

	public void BoruAc (){
		// canPlay true means the next press opens the pipe; a press during the opposite animation
		// does nothing.
		if (canPlay && !gameObject.GetComponent<Animation>().IsPlaying("Harvester_Boru_Kapama")) {
			gameObject.GetComponent<Animation> ().Play ("Harvester_Boru_Acma");
			transform.GetComponent<AudioSource>().Play();
			canPlay = false;
		} else if (!canPlay  && !gameObject.GetComponent<Animation>().IsPlaying("Harvester_Boru_Acma")) {
			gameObject.GetComponent<Animation>().Play("Harvester_Boru_Kapama");
			transform.GetComponent<AudioSource>().Play();
			
			canPlay = true;
		}
	}

	public void Bicaklar(){
		if (gameObject.GetComponentInChildren<Harvest>() != null) {
			if (!canHarvest) {
				canHarvest = true;
				gameObject.transform.FindChild ("Capello_Quasar_F4").FindChild ("HasatAleti(Clone)").GetComponent<AudioSource> ().Play ();
			} else {
				canHarvest = false;
				gameObject.transform.FindChild ("Capello_Quasar_F4").FindChild ("HasatAleti(Clone)").GetComponent<AudioSource> ().Stop ();
			
			}
		}
	}
}
