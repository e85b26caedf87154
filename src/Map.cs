using UnityEngine;

/// <summary>
/// Toggles the large map and calls Reklamlar on the "Gamelog" object on every toggle, opening or
/// closing.
/// </summary>
public class Map : MonoBehaviour {
	public GameObject buyuk;         
	// Use this for initialization
	void Start () {
		// The large map always starts hidden.
		buyuk.SetActive(false); 
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void OnClick(){
		if(buyuk.activeSelf == true){
			buyuk.SetActive(false);
			GameObject.Find("Gamelog").GetComponent<ReklamInterstitial>().Reklamlar();
		} else{
			buyuk.SetActive(true);
			GameObject.Find("Gamelog").GetComponent<ReklamInterstitial>().Reklamlar();
		}
	}
}
