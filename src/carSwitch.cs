/*
 * Switches player control and the chase camera between vehicles and keeps the HUD in step with the
 * active one. The camera object is reparented under the active vehicle's VehicleCam child, so the
 * vehicle root is its grandparent. Each frame, Update reads that grandparent to pick the icons,
 * the attach button and the fill and fuel sliders. Only the vehicle at index sayi is left with its
 * RCCCarControllerV2 enabled, and StopAllVehicles disables the rest. Setup runs in Start for a
 * fresh game, or in LoadGame after a half-second delay when SaveSystem reports a load, while
 * LoadCars wires restored vehicles to the shared controls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class carSwitch : MonoBehaviour
{

    /// <summary>
    /// Objects tagged VehicleCam. Each one's parent is a vehicle root holding RCCCarControllerV2
    /// and Rigidbody.
    /// </summary>
    public GameObject[] vehicles;
    /// <summary>
    /// Indexed directly: 0 Pullow, 1 and 2 Harvester, 3 trailer, 4 Planter, 5 wheat mode, 6 misir
    /// mode. It therefore needs at least seven entries.
    /// </summary>
    public GameObject[] icons;
    /// <summary>
    /// Shown for tractors with an implement. Each frame, its AttachButton.vehicle is pointed at
    /// that implement's AttachPoint child.
    /// </summary>
    public GameObject attach;
    /// <summary>
    /// These five controls are handed to each vehicle passed to AraclarYenile or LoadCars.
    /// Harvesters get left and right swapped.
    /// </summary>
    public RCCUIController gas;
    public RCCUIController brake;
    public RCCUIController handbrake;
    public RCCUIController left;
    public RCCUIController right;
    public Slider doluluk;
    public Slider benzin;
    public GameObject[] size;

    /// <summary>
    /// Index of the active vehicle in vehicles. Because it is static, every instance shares it and
    /// Start does not reset it, so a loaded game reuses the current value. It must stay below the
    /// number of tagged objects found.
    /// </summary>
    public static int sayi = 0;

    void Start ()
    {
        // During a load this setup is skipped, and LoadGame runs the same steps after a delay.
        if (!GameObject.Find("Gamelog").GetComponent<SaveSystem>().isload)
        {
            vehicles = GameObject.FindGameObjectsWithTag("VehicleCam");
            StopAllVehicles();
            vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().enabled = true;
            vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().mobileController = true;
            vehicles[sayi].transform.parent.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            gameObject.transform.parent = vehicles[sayi].transform;
            gameObject.GetComponent<RCCCarCamera>().playerCar = vehicles[sayi].transform.parent;
            benzin.GetComponent<Slider>().maxValue = vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().maxbenzin;
            benzin.GetComponent<Slider>().value = vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().benzin;
        }

    }


    // Update is called once per frame
    void Update ()
    {
        
        // transform.parent is the VehicleCam child, so its parent is the vehicle root. Branch
        // order matters: a tractor with a Planter shows the Planter UI even if it also carries a
        // Pullow or a trailer.
        if (transform.parent.transform.parent.tag == "Harvester")
        {
            icons[1].SetActive(true);
            icons[2].SetActive(true);
            doluluk.GetComponent<Slider>().maxValue = transform.parent.transform.parent.GetComponentInChildren<Harvest>().maxdepo;
            doluluk.GetComponent<Slider>().value = transform.parent.transform.parent.GetComponentInChildren<Harvest>().depo;
        benzin.GetComponent<Slider>().maxValue = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().maxbenzin;
        benzin.GetComponent<Slider>().value = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().benzin;
        }
        else if (transform.parent.transform.parent.tag == "Tractor" && transform.parent.transform.parent.GetComponentInChildren<Planter>())
        {
            doluluk.GetComponent<Slider>().maxValue = transform.parent.transform.parent.GetComponentInChildren<Planter>().maxekin;
            doluluk.GetComponent<Slider>().value = transform.parent.transform.parent.GetComponentInChildren<Planter>().ekinmiktar;
            icons[4].SetActive(true);
            attach.SetActive(true);
            attach.GetComponent<AttachButton>().vehicle = transform.parent.transform.parent.GetComponentInChildren<Planter>().gameObject.transform.FindChild("AttachPoint").gameObject;
            // Gives the Planter a reference to this HUD slider.
            transform.parent.transform.parent.GetComponentInChildren<Planter>().doluluk = doluluk;
            // Icons 5 and 6 exclude each other; any other mod value leaves both unchanged.
            if (transform.parent.transform.parent.GetComponentInChildren<Planter>().mod == "wheat")
            {
                icons[5].SetActive(true);
                icons[6].SetActive(false);
            }
            else if (transform.parent.transform.parent.GetComponentInChildren<Planter>().mod == "misir")
            {
                icons[6].SetActive(true);
                icons[5].SetActive(false);
            }
        benzin.GetComponent<Slider>().maxValue = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().maxbenzin;
        benzin.GetComponent<Slider>().value = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().benzin;
        }
        else if (transform.parent.transform.parent.tag == "Tractor" && transform.parent.transform.parent.GetComponentInChildren<Pullow>())
        {
            attach.SetActive(true);
            icons[0].SetActive(true);
            attach.GetComponent<AttachButton>().vehicle = transform.parent.transform.parent.GetComponentInChildren<Pullow>().gameObject.transform.FindChild("AttachPoint").gameObject;
        benzin.GetComponent<Slider>().maxValue = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().maxbenzin;
        benzin.GetComponent<Slider>().value = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().benzin;
        }
        else
        {
            // A Transform converts to bool, so this tests whether a child named DevTrailer exists,
            // placed or spawned as a clone. DevTrailer is checked before Trailer.
            if (transform.parent.transform.parent.tag == "Tractor" && (transform.parent.transform.parent.FindChild("DevTrailer") || transform.parent.transform.parent.FindChild("DevTrailer(Clone)")))
            {
                attach.SetActive(true);
                icons[3].SetActive(true);
                attach.GetComponent<AttachButton>().vehicle = (transform.parent.transform.parent.FindChild("DevTrailer") ?? transform.parent.transform.parent.FindChild("DevTrailer(Clone)")).transform.FindChild("AttachPoint").gameObject;
                // The fill comes from the first Ekin under the vehicle, showing trailerDepo
                // against maxCapacity.
                doluluk.GetComponent<Slider>().maxValue = transform.parent.transform.parent.GetComponentInChildren<Ekin>().maxCapacity;
                doluluk.GetComponent<Slider>().value = transform.parent.transform.parent.GetComponentInChildren<Ekin>().trailerDepo;
            benzin.GetComponent<Slider>().maxValue = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().maxbenzin;
            benzin.GetComponent<Slider>().value = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().benzin;
        }
            else if (transform.parent.transform.parent.tag == "Tractor" && (transform.parent.transform.parent.FindChild("Trailer") || transform.parent.transform.parent.FindChild("Trailer(Clone)")))
            {
                attach.SetActive(true);
                icons[3].SetActive(true);
                attach.GetComponent<AttachButton>().vehicle = (transform.parent.transform.parent.FindChild("Trailer") ?? transform.parent.transform.parent.FindChild("Trailer(Clone)")).transform.FindChild("AttachPoint").gameObject;
                doluluk.GetComponent<Slider>().maxValue = transform.parent.transform.parent.GetComponentInChildren<Ekin>().maxCapacity;
                doluluk.GetComponent<Slider>().value = transform.parent.transform.parent.GetComponentInChildren<Ekin>().trailerDepo;
            benzin.GetComponent<Slider>().maxValue = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().maxbenzin;
            benzin.GetComponent<Slider>().value = transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().benzin;
        }
            else
            {
                // No recognised vehicle or implement, so every icon is hidden. Icons shown by the
                // other branches stay on until this branch or NextVehicle hides them.
                foreach (GameObject a in icons)
                {
                    a.SetActive(false);
                }
            }


        }



	}

    public void OnClick()
    {
        NextVehicle();
    }


    /// <summary>
    /// Besides freezing each vehicle, this hands every controller the fuel slider as benzindol.
    /// </summary>
    void StopAllVehicles()
    {
        foreach (GameObject a in vehicles)
        {

            a.transform.parent.GetComponent<RCCCarControllerV2>().enabled = false;
            a.transform.parent.GetComponent<RCCCarControllerV2>().mobileController = false;
            a.transform.parent.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            a.transform.parent.GetComponent<RCCCarControllerV2>().benzindol = benzin;


        }
    }

    public void NextVehicle()
    {
        // After a load, LoadCars leaves the list's slots empty until LoadGame refills it.
        if (vehicles[sayi] == null) return;

        // Clears the controls, attach button and icons so Update rebuilds the HUD for the next
        // vehicle.
        StopAllVehicles();
        attach.SetActive(false);

        foreach (GameObject a in icons)
        {
            a.SetActive(false);
        }

        vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().enabled = false;
        vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().mobileController = false;
        vehicles[sayi].transform.parent.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        // Mutes the outgoing vehicle by disabling the first AudioSource under it; the incoming one
        // is re-enabled below.
        vehicles[sayi].transform.parent.GetComponentInChildren<AudioSource>().enabled = false;
        // Wraps around: with three vehicles, sayi 2 goes to 0; otherwise it moves up by one.
        if (sayi == vehicles.Length - 1)
        {
            sayi = 0;
        }
        else
        {
            sayi++;
        }

        // Moving the camera under the new VehicleCam is what makes Update read the new vehicle
        // from the next frame.
        gameObject.transform.parent = vehicles[sayi].transform;
        benzin.GetComponent<Slider>().maxValue = vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().maxbenzin;
        benzin.GetComponent<Slider>().value = vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().benzin;

        vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().enabled = true;
        vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().mobileController = true;
        vehicles[sayi].transform.parent.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        gameObject.GetComponent<RCCCarCamera>().playerCar = vehicles[sayi].transform.parent;
        vehicles[sayi].transform.parent.GetComponentInChildren<AudioSource>().enabled = true;

        // Every switch calls Reklamlar on the Gamelog's ReklamInterstitial.
        GameObject.Find("Gamelog").GetComponent<ReklamInterstitial>().Reklamlar();



    }
    /// <summary>
    /// Registers a newly added vehicle. It wires the shared pedal and arrow controls to the
    /// vehicle's controller, rebuilds vehicles from the VehicleCam tag so the new one is counted,
    /// and sets the camera height to 9 and distance to 10.64.
    /// </summary>
    public void AraclarYenile(GameObject arac)
    {
        vehicles = new GameObject[vehicles.Length + 1];
        arac.GetComponent<RCCCarControllerV2>().gasPedalUI = gas;
        arac.GetComponent<RCCCarControllerV2>().brakePedalUI = brake;
        arac.GetComponent<RCCCarControllerV2>().handbrakeUI = handbrake;
        arac.GetComponent<RCCCarControllerV2>().rightArrowUI = right;
        arac.GetComponent<RCCCarControllerV2>().leftArrowUI = left;
        if (arac.gameObject.tag == "Harvester")
        {
            arac.GetComponent<RCCCarControllerV2>().rightArrowUI = left;
            arac.GetComponent<RCCCarControllerV2>().leftArrowUI = right;
        }
        vehicles = GameObject.FindGameObjectsWithTag("VehicleCam");
        gameObject.GetComponent<RCCCarCamera>().height = 9f;
        gameObject.GetComponent<RCCCarCamera>().distance = 10.64f;


    }
    /// <summary>
    /// Waits waitTime seconds before searching for vehicles, then repeats Start's setup for the
    /// index in sayi.
    /// </summary>
    IEnumerator LoadGame(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        vehicles = GameObject.FindGameObjectsWithTag("VehicleCam");
        StopAllVehicles();
        vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().enabled = true;
        vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().mobileController = true;
        vehicles[sayi].transform.parent.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        gameObject.transform.parent = vehicles[sayi].transform;
        gameObject.GetComponent<RCCCarCamera>().playerCar = vehicles[sayi].transform.parent;
        benzin.GetComponent<Slider>().maxValue = vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().maxbenzin;
        benzin.GetComponent<Slider>().value = vehicles[sayi].transform.parent.GetComponent<RCCCarControllerV2>().benzin;
    }

    public void LoadedGame()
    {
        // Started by name, so renaming LoadGame breaks this call without a compile error.
        StartCoroutine("LoadGame", 0.5f);
    }

    /// <summary>
    /// Wires a restored vehicle like AraclarYenile but only grows vehicles by one empty slot. For
    /// example, three entries become four nulls until LoadGame refills the array from the tag.
    /// </summary>
    public void LoadCars(GameObject arac)
    {
        vehicles = new GameObject[vehicles.Length + 1];
        arac.GetComponent<RCCCarControllerV2>().gasPedalUI = gas;
        arac.GetComponent<RCCCarControllerV2>().brakePedalUI = brake;
        arac.GetComponent<RCCCarControllerV2>().handbrakeUI = handbrake;
        arac.GetComponent<RCCCarControllerV2>().rightArrowUI = right;
        arac.GetComponent<RCCCarControllerV2>().leftArrowUI = left;
        if (arac.gameObject.tag == "Harvester")
        {
            arac.GetComponent<RCCCarControllerV2>().rightArrowUI = left;
            arac.GetComponent<RCCCarControllerV2>().leftArrowUI = right;
        }
    }
}
