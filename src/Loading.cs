using UnityEngine;

/// <summary>
/// Fills the first child's slider by 0.002 per frame and removes the whole loading screen once it
/// reaches 0.96, so its length depends on frame rate.
/// </summary>
public class Loading : MonoBehaviour {
	GameObject loadbar;
	public GameObject gamelog;
	// Use this for initialization
	void Start () {
		loadbar = transform.GetChild (0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if (loadbar.GetComponent<UnityEngine.UI.Slider> ().value < 0.96f) {
				loadbar.GetComponent<UnityEngine.UI.Slider> ().value += 0.002f;
		} else {
			Destroy(gameObject);
		}
	}
}
