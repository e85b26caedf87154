/*
 * Grows a crop through a chain of stage prefabs: each stage counts down a timer, then spawns the
 * next stage under the same parent at local offset (0, -0.27, 0) and destroys itself. The current
 * stage is read from the GameObject's name, with or without the "(Clone)" suffix Unity adds on
 * Instantiate. If each stage prefab carries this component, stage 0 reaches stage 4 after 80 + 30
 * + 30 + 30 = 170 seconds.
 */
using UnityEngine;

public class GrowUp : MonoBehaviour
{
	float growuptimer = 30f;
	public GameObject sv0;
	public GameObject sv1;
	public GameObject sv2;
	public GameObject sv3;
	public GameObject sv4;
	// Use this for initialization
	void Start ()
	{
		// The first stage waits 80 seconds instead of the default 30 that every later stage, a new
		// instance, waits.
		if (gameObject.name == "BugdaySv0" || gameObject.name == "BugdaySv0(Clone)") {
			growuptimer = 80f;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		growuptimer -= Time.deltaTime;
		if (growuptimer <= 0) {
			// The reset only matters for an object whose name matches no branch, such as the last
			// stage, whose countdown then just repeats.
			growuptimer=30f;
			if(gameObject.name == "BugdaySv0" || gameObject.name == "BugdaySv0(Clone)"){
				GameObject yap=Instantiate(sv1) as GameObject;
				yap.transform.parent=gameObject.transform.parent;
				yap.transform.localPosition=new Vector3(0f,-0.27f,0f);
				Destroy(gameObject);
			}else if (gameObject.name == "BugdaySv1" || gameObject.name == "BugdaySv1(Clone)") {
				GameObject yap=Instantiate(sv2) as GameObject;
				yap.transform.parent=gameObject.transform.parent;
				yap.transform.localPosition=new Vector3(0f,-0.27f,0f);
				Destroy(gameObject);
			}else if (gameObject.name == "BugdaySv2" || gameObject.name == "BugdaySv2(Clone)") {
				GameObject yap=Instantiate(sv3) as GameObject;
				yap.transform.parent=gameObject.transform.parent;
				yap.transform.localPosition=new Vector3(0f,-0.27f,0f);
				Destroy(gameObject);
			}else if (gameObject.name == "BugdaySv3" || gameObject.name == "BugdaySv3(Clone)") {
				GameObject yap=Instantiate(sv4) as GameObject;
				yap.transform.parent=gameObject.transform.parent;
				yap.transform.localPosition=new Vector3(0f,-0.27f,0f);
				Destroy(gameObject);
			}
		}
		// Only a cloned last stage removes itself, and only once it has no child left.
		if (gameObject.name == "BugdaySv4(Clone)" && gameObject.transform.childCount < 1) {
			Destroy(gameObject);
		}
	}
}
