/*
 * Header attachment that collects crops by trigger: each accepted hit destroys the crop and adds
 * 0.01 to depo. mod locks the header to the first crop kind it takes, and Update tints the
 * grandparent's particle system to match.
 */
using UnityEngine;

public class Harvest : MonoBehaviour {
	public float maxdepo=3.05f;
	public float depo;
	public string mod;
	// Use this for initialization
	void Start () {
		depo=0;
		mod="none";
	}
	
	// Update is called once per frame
	void Update () {
		if (mod == "wheat") {
		transform.parent.transform.parent.GetComponentInChildren<ParticleSystem> ().startColor = new Color32 (109, 68, 12, 60);
		}
		if (mod == "misir") {
			transform.parent.transform.parent.GetComponentInChildren<ParticleSystem> ().startColor = new Color32 (3, 36, 4, 60);
		}
	}

		void OnTriggerEnter (Collider col)
		{
		// depo is checked before adding, so it can end one step of 0.01 above maxdepo.
		if (gameObject.tag == "HasatBaslik" && col.gameObject.tag == "Plant" && Boru.canHarvest == true && depo <= maxdepo) {
			
			if (mod == "none" || mod == "wheat") {
				depo += 0.01f;
				Destroy (col.gameObject);
				mod="wheat";
				
			}
		}
		else if(gameObject.tag == "MisirBaslik" && col.gameObject.tag == "Misir" && Boru.canHarvest == true && depo <= maxdepo){
			if(mod == "none" || mod == "misir"){
				depo += 0.01f;
				Destroy (col.gameObject);
				mod="misir";
			}
		}
		}

}
