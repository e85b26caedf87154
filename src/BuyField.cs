/*
 * Offers a field for sale while a tractor or harvester is in range. On purchase it takes the
 * price, marks the land as owned and removes the sale object after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyField : MonoBehaviour {

	public GameObject arsa;
	public GameObject buton;
	public int fiyat;
	public Text txt;

	public GameObject vehiclecam;




	void Start () {
		// Land already marked as owned removes its sale object one second after start.
		if (arsa.GetComponent<Collider>().isTrigger) {
			Destroy(gameObject.transform.parent.gameObject,1f);
		}

		buton.SetActive (false);
	
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Tractor" || col.gameObject.tag == "Harvester") {
			buton.SetActive (true);
			// With fiyat 1250000 this shows $1.250.000: the invariant format groups digits with
			// commas, which are then swapped for dots.
			txt.text = "$" + fiyat.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture).Replace(',', '.');

		
		}
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.tag == "Tractor" || col.gameObject.tag == "Harvester") {
			buton.SetActive (false);
			txt.text = string.Empty;

			
		}
	}

	/// <summary>
	/// Buys the land only when the money covers fiyat. The trigger flag is the ownership marker
	/// that Start reads.
	/// </summary>
	public void Buy(){
		if (vehiclecam.GetComponent<GameLog> ().money < fiyat) {
			return;
		}
		GetComponent<AudioSource> ().Play ();
		arsa.GetComponent<Collider>().isTrigger = true;
		vehiclecam.GetComponent<GameLog> ().money -= fiyat;
		Destroy(gameObject.transform.parent.gameObject,1f);

		buton.SetActive (false);
		txt.text = string.Empty;
		GameObject.Find("Gamelog").GetComponent<ReklamInterstitial>().Reklamlar();

	}
}
