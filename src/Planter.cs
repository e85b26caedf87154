/*
 * Seeder attachment that plants crops on Farm tiles it passes over. A tile qualifies only if it
 * has no child and its shared material is pMat. Planting parents a crop prefab to the tile, swaps
 * the tile to plantedmat and spends 0.05 of ekinmiktar, which is shown on the doluluk slider. On
 * the first qualifying tile, the tractor's engine is stopped, maxspeed is set to 4, and Beklet
 * restarts the engine 1.5 seconds later; girdimi blocks a repeat until OnTriggerExit clears it.
 */
using UnityEngine;
using System.Collections;

public class Planter : MonoBehaviour
{
	public GameObject misir;
		public GameObject plant;
		public Material plantedmat;
		public Material pMat;
		/// <summary>
		/// Seed stock; each tile uses 0.05, so a full load of maxekin = 10 covers about 200 tiles.
		/// </summary>
		public float ekinmiktar;
		public float maxekin = 10f;
		public GameObject wheatsprite;
		public GameObject misirsprite;
		Renderer rend;
		public UnityEngine.UI.Slider doluluk;
		public string mod;
		bool girdimi;	
		// Use this for initialization
		void Start ()
		{
			
			rend = GetComponent<Renderer> ();
			ekinmiktar = 0;
			mod = "wheat";
			wheatsprite.SetActive (false);
			misirsprite.SetActive (false);
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}

		void OnTriggerEnter (Collider coll)
		{
		if (mod == "wheat" && coll.gameObject.tag == "Farm" && coll.transform.childCount < 1 && coll.transform.GetComponent<Renderer>().sharedMaterial == pMat && ekinmiktar > 0) {
				
				GameObject plantInstance = Instantiate (plant, coll.transform.position, plant.transform.rotation) as GameObject;
				// The new plant and the tile's new material each block a second planting there:
				// the child fails childCount < 1, and plantedmat fails the pMat check.
				plantInstance.transform.parent = coll.transform;
				plantInstance.transform.localPosition = new Vector3 (0, -0.27f, 0);
				plantInstance.transform.parent.GetComponent<Renderer>().material = plantedmat;
				ekinmiktar -= 0.05f;
				doluluk.maxValue = maxekin;
				doluluk.value = ekinmiktar;
				if (!GetComponent<AudioSource> ().isPlaying) {
						GetComponent<AudioSource> ().Play ();
				}
			transform.parent.GetComponent<RCCCarControllerV2> ().speed = 4f;
				if (!girdimi) {
					transform.parent.GetComponent<RCCCarControllerV2> ().KillOrStartEngine (0);

					transform.parent.GetComponent<RCCCarControllerV2> ().maxspeed = 4f;
					StartCoroutine(Beklet(1.5f));
				}
				girdimi = true;
				
				
		} else if(mod =="misir" && coll.gameObject.tag == "Farm" && coll.transform.childCount < 1 && coll.transform.GetComponent<Renderer>().sharedMaterial == pMat && ekinmiktar > 0){
			// Corn reuses the wheat prefab's rotation; only the prefab and its local height
			// differ.
			GameObject kopyamisir = Instantiate(misir,coll.transform.position,plant.transform.rotation) as GameObject;
			kopyamisir.transform.parent=(coll.transform);
			kopyamisir.transform.localPosition=new Vector3(0,0.93f,0);
			kopyamisir.transform.parent.GetComponent<Renderer>().material=plantedmat;
			ekinmiktar-=0.05f;
			doluluk.maxValue=maxekin;
			doluluk.value=ekinmiktar;
			if(!GetComponent<AudioSource>().isPlaying)
			{GetComponent<AudioSource>().Play();}
			transform.parent.GetComponent<RCCCarControllerV2>().speed=4f;
			if(!girdimi){
				transform.parent.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);

				transform.parent.GetComponent<RCCCarControllerV2>().maxspeed=4f;
				StartCoroutine(Beklet(1.5f));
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
			GetComponent<AudioSource> ().Stop ();
				transform.parent.GetComponent<RCCCarControllerV2>().maxspeed=35f;
				girdimi = false;
		}
		}
	void DetachPlanter ()
		{
		if (transform.parent.tag == "Tractor") {
				transform.localPosition = new Vector3 (2f, -1.204f, -2f);
				// localPosition is set while still parented, so the drop point is 2 units right
				// and 2 units back of the tractor; unparenting then keeps that world position.
				transform.parent = null;
				GetComponent<Collider> ().isTrigger = false;
				GetComponent<Rigidbody> ().isKinematic = false;
		}
		}

		public void EkinDegis ()
		{
			// Start hides both sprites while mod is already wheat, so the first call switches to
			// corn and shows the corn sprite.
			if (mod == "wheat") {
					mod = "misir";
					misirsprite.SetActive (true);
					wheatsprite.SetActive (false);
			} else if (mod == "misir") {
					mod = "wheat";
					misirsprite.SetActive (false);
					wheatsprite.SetActive (true);
			}
		}
}
