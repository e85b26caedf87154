/*
 * Runs the equipment shop: Categories picks a product type and shows its first entry, ArttirAzalt
 * steps through that type, and Buy charges GameLog.money on the camera object and spawns the
 * selected prefab at a random slot. categoryName and i carry the selection between these calls, so
 * Buy and ArttirAzalt do nothing until Categories has run. For each type, the sprite, price and
 * prefab arrays are read at the same i, so they must list the same items in the same order.
 */
using UnityEngine;

public class Market : MonoBehaviour {
	public GameObject[] harvesterSprites;
	public GameObject[] tractorSprites;
	public GameObject[] SeederSprites;
	public GameObject[] TrailerSprites;
	public GameObject[] cultivatorSprites;
	public GameObject[] harvesters;
	public GameObject[] tractors;
	public GameObject[] seeders;
	public GameObject[] trailers;
	public GameObject[] culcivators;
	public GameObject attach;
	public GameObject next;
	public GameObject previous;
	public UnityEngine.UI.Slider doluluk;
	public GameObject wheat;
	public GameObject misir;
	public UnityEngine.UI.Button buy;
	public UnityEngine.UI.Button[] categories = new UnityEngine.UI.Button[6];
	public GameObject[] urunler;
	public int[] tractorfiyat;
	public int[] trailerfiyat;
	public int[] harvesterfiyat;
	public int[] culcivatorfiyat;
	public int[] seederfiyat;
	public UnityEngine.UI.Text fiyat;
	public UnityEngine.UI.Text isim;
	public GameObject camera;
	string categoryName;
	/// <summary>
	/// Index of the shown item in the current category, shared by the display and by Buy.
	/// </summary>
	int i;
	public GameObject[] slotlar;
	// Use this for initialization
	void Start () {
		i = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Categories(string category){
		if (category == "Tractors") {
			// Sifirla runs first so only the newly selected item is visible and the labels are
			// cleared before being refilled.
			Sifirla ();
			i=0;
			tractorSprites [0].SetActive (true);
			// Formats with the current culture's currency pattern; for example, 15000 becomes
			// "$15,000.00" under en-US.
			fiyat.text = tractorfiyat [i].ToString("C2");
			isim.text=tractorSprites [i].name;
			categoryName="Tractors";
		} else if (category == "Harvesters") {
			Sifirla();
			i=0;
			categoryName="Harvesters";
			harvesterSprites[0].SetActive(true);
			fiyat.text = harvesterfiyat [i].ToString("C2");
			isim.text=harvesterSprites [i].name;
		}else if(category == "Culcivators"){
			Sifirla();
			i=0;
			categoryName="Culcivators";
			cultivatorSprites[0].SetActive(true);
			fiyat.text = culcivatorfiyat [i].ToString("C2");
			isim.text=cultivatorSprites[i].name;
		}else if(category == "Seeders"){
			Sifirla();
			i=0;
			categoryName="Seeders";
			SeederSprites[0].SetActive(true);
			fiyat.text = seederfiyat [i].ToString("C2");
			isim.text=SeederSprites [i].name;
		}else if(category == "Trailers"){
			Sifirla();
			i=0;
			categoryName="Trailers";
			TrailerSprites[0].SetActive(true);
			fiyat.text = trailerfiyat [i].ToString("C2");
			isim.text=TrailerSprites [i].name;
		}
	}

	public void ArttirAzalt(string name){
		if (name == "Next") {
			// Next wraps: with three tractors, i goes from 2 to 3, which resets to 0. The bound is
			// the sprite array's length, so the price and prefab arrays need at least as many
			// entries.
			i++;
			if (categoryName == "Tractors") {
				if(i >= tractorSprites.Length){
					i=0;
				}
				Sifirla ();
				tractorSprites [i].SetActive (true);
				fiyat.text = tractorfiyat [i].ToString("C2");
				isim.text=tractorSprites [i].name;
			} else if (categoryName == "Harvesters") {
				if(i >= harvesterSprites.Length){
					i=0;
				}
				Sifirla();
				harvesterSprites [i].SetActive (true);
				fiyat.text = harvesterfiyat [i].ToString("C2");
				isim.text=harvesterSprites [i].name;
			}else if(categoryName == "Culcivators"){
				if(i >= cultivatorSprites.Length){
					i=0;
				}
				Sifirla ();
				cultivatorSprites [i].SetActive (true);
				fiyat.text = culcivatorfiyat [i].ToString("C2");
				isim.text=cultivatorSprites [i].name;
			}else if(categoryName == "Seeders"){
				if(i >= SeederSprites.Length){
					i=0;
				}
				Sifirla ();
				SeederSprites [i].SetActive (true);
				fiyat.text = seederfiyat [i].ToString("C2");
				isim.text=SeederSprites [i].name;
			}else if(categoryName == "Trailers"){
				if(i >= TrailerSprites.Length){
					i=0;
				}
				Sifirla ();
				TrailerSprites [i].SetActive (true);
				fiyat.text = trailerfiyat [i].ToString("C2");
				isim.text=TrailerSprites [i].name;
			}
		} else if (name == "Previous") {
			// Previous clamps instead of wrapping: at i = 0 it stays on the first item.
			i--;
			if (categoryName == "Tractors") {
				if(i < 0){
					i=0;
				}
				Sifirla ();
				tractorSprites [i].SetActive (true);
				fiyat.text = tractorfiyat [i].ToString("C2");
				isim.text=tractorSprites [i].name;
			} else if (categoryName == "Harvesters") {
				if(i < 0){
					i=0;
				}
				Sifirla();
				harvesterSprites [i].SetActive (true);
				fiyat.text = harvesterfiyat [i].ToString("C2");
				isim.text=harvesterSprites [i].name;
			}else if(categoryName == "Culcivators"){
				if(i < 0){
					i=0;
				}
				Sifirla ();
				cultivatorSprites [i].SetActive (true);
				fiyat.text = culcivatorfiyat [i].ToString("C2");
				isim.text=cultivatorSprites [i].name;
			}else if(categoryName == "Seeders"){
				if(i < 0){
					i=0;
				}
				Sifirla ();
				SeederSprites [i].SetActive (true);
				fiyat.text = seederfiyat [i].ToString("C2");
				isim.text=SeederSprites [i].name;
			}else if(categoryName == "Trailers"){
				if(i < 0){
					i=0;
				}
				Sifirla ();
				TrailerSprites [i].SetActive (true);
				fiyat.text = trailerfiyat [i].ToString("C2");
				isim.text=TrailerSprites [i].name;
			}
		}
	}
	/// <summary>
	/// Hides every object in urunler and blanks both labels; a sprite not listed in urunler stays
	/// visible when another is shown.
	/// </summary>
	void Sifirla(){
		for (int x=0; x<= urunler.Length-1; x++) {
			urunler[x].SetActive(false);
			isim.text=string.Empty;
			fiyat.text=string.Empty;
		}
	}

	public void Buy(){
		if (categoryName == "Tractors") {
			// The test is strict: with money 5000 and price 5000, nothing is bought.
			if (camera.GetComponent<GameLog> ().money > tractorfiyat [i]) {
					Object araba;
					// Random.Range with int arguments excludes the upper bound, so any index from
					// 0 to slotlar.Length - 1 can be chosen.
					int slot=Random.Range(0,slotlar.Length);
					camera.GetComponent<GameLog>().money -= tractorfiyat[i];
					Debug.Log("satın alındı");
					araba=Instantiate (tractors[i], slotlar[slot].transform.position, slotlar[slot].transform.rotation);
					// Drivable vehicles are handed to carSwitch.AraclarYenile, while attachments
					// are given the attach reference instead.
					camera.GetComponent<carSwitch> ().AraclarYenile ((GameObject)araba);
					// Checks the prefab's name, not the instance's, which Unity suffixes with
					// "(Clone)".
					if (tractors [i].gameObject.name == "NewHolland") {
						((GameObject)araba).transform.FindChild ("ekran").FindChild ("Canvas").FindChild ("Doluluk").GetComponent<CockpitStatsDol> ().referans = doluluk;
					}

					GetComponent<AudioSource> ().Play();
					((GameObject)araba).GetComponent<RCCCarControllerV2>().enabled = false;

			}
		
		} else if (categoryName == "Harvesters") {
						if (camera.GetComponent<GameLog> ().money > harvesterfiyat [i]) {
								Object harvester;
								int slot=Random.Range (0, slotlar.Length);
								camera.GetComponent<GameLog> ().money -= harvesterfiyat [i];
								harvester = Instantiate (harvesters [i], slotlar [slot].transform.position, slotlar [slot].transform.rotation);
								GetComponent<AudioSource> ().Play();

								// Headers, tagged HasatBaslik or MisirBaslik, are attachments and
								// get the attach reference through their AttachPoint. Any other
								// harvester is a vehicle: it is registered with carSwitch and left
								// with its controller disabled.
								if (((GameObject)harvester).gameObject.tag == "HasatBaslik" || ((GameObject)harvester).gameObject.tag == "MisirBaslik") {
										((GameObject)harvester).transform.FindChild ("AttachPoint").GetComponent<Attacher> ().attach = attach;
								} else {
										camera.GetComponent<carSwitch> ().AraclarYenile ((GameObject)harvester);
										((GameObject)harvester).GetComponent<RCCCarControllerV2>().enabled = false;
								}
						}

		} 
		else if (categoryName == "Culcivators") {
			if (camera.GetComponent<GameLog> ().money > culcivatorfiyat [i]) {
				Object soil;
				int slot=Random.Range (0, slotlar.Length);
				camera.GetComponent<GameLog> ().money -= culcivatorfiyat[i];
				// Cultivators, like seeders and trailers, are attachments: they get the attach
				// reference and are not registered with carSwitch.
				soil = Instantiate (culcivators [i], slotlar [slot].transform.position, slotlar [slot].transform.rotation);
				((GameObject)soil).transform.FindChild ("AttachPoint").GetComponent<Attacher> ().attach = attach;
				GetComponent<AudioSource> ().Play();
			}
		}
		else if (categoryName == "Seeders") {
			if (camera.GetComponent<GameLog> ().money > seederfiyat [i]) {
				Object seed;
				int slot=Random.Range (0, slotlar.Length);
				camera.GetComponent<GameLog> ().money -= seederfiyat[i];
				// Planter's fields are assigned right after Instantiate and before its Start runs,
				// so the sprites it hides in Start are already set.
				seed = Instantiate (seeders [i], slotlar [slot].transform.position, slotlar [slot].transform.rotation);
				((GameObject)seed).transform.FindChild("AttachPoint").GetComponent<Attacher>().attach=attach;
				((GameObject)seed).transform.GetComponent<Planter> ().doluluk = doluluk;
				((GameObject)seed).transform.GetComponent<Planter>().wheatsprite=wheat;
				((GameObject)seed).transform.GetComponent<Planter>().misirsprite=misir;
				GetComponent<AudioSource> ().Play();
			}
		}
		else if (categoryName == "Trailers") {
			if (camera.GetComponent<GameLog> ().money > trailerfiyat[i]) {
				Object trailer;
				int slot=Random.Range (0, slotlar.Length);
				camera.GetComponent<GameLog> ().money -= trailerfiyat[i];
				// The trailer is then moved 5 units down along its own y axis, since Translate
				// defaults to local space.
				trailer = Instantiate (trailers [i], slotlar [slot].transform.position, slotlar[slot].transform.rotation);
				((GameObject)trailer).transform.FindChild("AttachPoint").GetComponent<Attacher>().attach=attach;
				GetComponent<AudioSource> ().Play ();
				((GameObject)trailer).transform.GetComponentInChildren<Ekin>().doluluk=doluluk;
				((GameObject)trailer).transform.Translate(0f,-5f,0f);
			}
		}
		// Runs after every Buy, whether or not anything was bought or a category was selected.
		GameObject.Find("Gamelog").GetComponent<ReklamInterstitial>().Reklamlar();
	}

	/// <summary>
	/// Opening and closing toggle this shop object's own active state; the checks make repeated
	/// calls harmless.
	/// </summary>
	public void OpenMarket(){
		if (gameObject.activeSelf == false) {
			gameObject.SetActive (true);
		}
	}
	public void CloseMarket(){
		if (gameObject.activeSelf == true) {
			gameObject.SetActive (false);		
		}
	}
}
