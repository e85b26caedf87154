/*
 * Advances a corn crop through stage prefabs: on each timeout the current stage, read from the
 * object's name, spawns its successor under the same parent and destroys itself. Stage 0 reaches
 * stage 3 after 100 + 60 + 60 = 220 seconds.
 */
using UnityEngine;

public class GrowUpMisir : MonoBehaviour {
	float growuptimer = 60f;
	public GameObject sv0;
	public GameObject sv1;
	public GameObject sv2;
	public GameObject sv3;
	// Use this for initialization
	void Start () {
		// First stage waits 100 seconds instead of the 60 default that later stages wait.
		if (gameObject.name == "MisirSv0" || gameObject.name == "MisirSv0(Clone)") {
			growuptimer = 100f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		growuptimer -= Time.deltaTime;
		if (growuptimer <= 0) {
			// MisirSv3 matches no branch below, so for it the countdown just repeats.
			growuptimer=60f;
			if(gameObject.name == "MisirSv0" || gameObject.name == "MisirSv0(Clone)"){
				GameObject yap=Instantiate(sv1) as GameObject;
				yap.transform.parent=gameObject.transform.parent;
				// Each successor gets its own local height: 0.93, then 60.34, then 110.4.
				yap.transform.localPosition=new Vector3(0,0.93f,0);
				Destroy(gameObject);
			}else if (gameObject.name == "MisirSv1" || gameObject.name == "MisirSv1(Clone)") {
				GameObject yap=Instantiate(sv2) as GameObject;
				yap.transform.parent=gameObject.transform.parent;
				yap.transform.localPosition=new Vector3(0,60.34f,0);
				Destroy(gameObject);
			}else if (gameObject.name == "MisirSv2" || gameObject.name == "MisirSv2(Clone)") {
				GameObject yap=Instantiate(sv3) as GameObject;
				yap.transform.parent=gameObject.transform.parent;
				yap.transform.localPosition=new Vector3(0f,110.4f,0f);
				Destroy(gameObject);
			}
		}
	}
}
