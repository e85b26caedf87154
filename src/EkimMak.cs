using UnityEngine;

public class EkimMak : MonoBehaviour {

	public GameObject plant;
	public Material plantedmat;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Attaches the planter on contact with the HurlimannH490 vehicle; it then becomes a trigger
	/// that plants the fields it passes over.
	/// </summary>
	void OnCollisionEnter (Collision col){
		if (col.gameObject.name == "HurlimannH490") {
			AttachPlanter(col);
		}
	}

	void OnTriggerEnter(Collider coll){
		// A field tile with no child is unplanted; adding the plant as a child makes it count as
		// planted afterwards.
		if (coll.gameObject.tag == "Farm" && coll.transform.childCount < 1) {
				GameObject instplant = Instantiate (plant, coll.transform.position, plant.transform.rotation) as GameObject;

			instplant.transform.parent = coll.transform;
			// Sets the new plant's height offset on the tile, as Planter does.
			instplant.transform.localPosition = new Vector3(0f,-0.27f,0f);
			instplant.transform.parent.GetComponent<Renderer>().material = plantedmat;
			}


	}

	void AttachPlanter (Collision col){
		transform.parent = col.transform;
		transform.localPosition = new Vector3(0f, -1.26f, -1.479f);
		GetComponent<Collider> ().isTrigger = true;
	}
}
