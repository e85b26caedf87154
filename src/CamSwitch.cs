/*
 * Toggles between the cockpit camera and this view. It hides the listed UI while the cockpit is
 * active, and on NewHolland vehicles it shows the ekran object only then.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamSwitch : MonoBehaviour {
	public GameObject[] uilar;
	public GameObject cockpitcam;
	

	void Start () {
	
	}


	void Update () {
		// Looked up every frame from this object's grandparent, so it follows the vehicle the
		// button sits under.
		cockpitcam = transform.parent.parent.FindChild("CockpitCam").gameObject;
	}

	public void OnClick(){
		if (cockpitcam.activeSelf == false) {
			cockpitcam.SetActive (true);
			transform.gameObject.SetActive (false);
			foreach(GameObject i in uilar){
				i.SetActive(false);
			}

			if (transform.parent.transform.parent.name == "NewHolland" || transform.parent.transform.parent.name == "NewHolland(Clone)") {
				transform.parent.transform.parent.FindChild("ekran").gameObject.SetActive(true);

			}

		}

		else{
			cockpitcam.SetActive(false);
			transform.gameObject.SetActive (true);
			foreach(GameObject i in uilar){
				i.SetActive(true);
}
			if (transform.parent.transform.parent.name == "NewHolland" || transform.parent.transform.parent.name == "NewHolland(Clone)") {
				transform.parent.transform.parent.FindChild("ekran").gameObject.SetActive(false);
				
			}
		}
	}
}
