using UnityEngine;
using UnityEngine.UI;

public class CockpitStatsDol : MonoBehaviour {
	public Slider referans;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Mirrors the reference slider each frame so the cockpit gauge shows the same value and range.
	transform.GetComponent<Slider>().maxValue = referans.maxValue;
		transform.GetComponent<Slider>().value = referans.value;
	}
}
