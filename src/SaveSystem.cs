/*
 * Keeps one SaveSystem object alive across scene loads and moves the game state between the loaded
 * scene and PlayerPrefs. Save reads the crop on each "Farm" object, the trigger state of the two
 * named "Tarla" objects, the silo stocks, money from the GameLog on the market's camera, and the
 * name and position of every Rigidbody, and writes them under indexed keys. Load and StartNewGame
 * set isload and load "Map". OnLevelWasLoaded then restores only for build index 1 with isload
 * true. It clears the scene's Rigidbody objects, rebuilds crops and vehicles from those keys using
 * prefabs held here and on Market, and hands the drivable ones to carSwitch.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveSystem : MonoBehaviour
{
    
    /// <summary>
    /// Filled by Save with every active Rigidbody in the scene. The field is static, like money, so
    /// all SaveSystem instances share it.
    /// </summary>
    static Rigidbody[] vehicles;
    static Vector3[] pozisyonlar;
    /// <summary>
    /// Copied from GameLog in Save and written as "Money". The restore reads PlayerPrefs directly,
    /// not this field.
    /// </summary>
    static int money;
    /// <summary>
    /// wheat and misir are snapshots of the silo's bugdayDepo and misirDepo, taken in Save and
    /// written as "Wheat" and "Misir".
    /// </summary>
    float wheat;
    float misir;
    /// <summary>
    /// Set true by Load and false by StartNewGame. Because this object survives the scene load, the
    /// flag carries into OnLevelWasLoaded, which restores only while it is true.
    /// </summary>
    public bool isload;
    /// <summary>
    /// Looked up by the path RCCCanvas/Tablet/Market in both Save and the restore. Its Market
    /// component supplies the camera, the vehicle prefab arrays and the UI references that restored
    /// vehicles are wired to.
    /// </summary>
    public GameObject market;
    public GameObject vehiclecam;
    public GameObject silo;
    /// <summary>
    /// sesacik and seskapali are the two icons SesAcKapa swaps onto the "ses" image.
    /// </summary>
    public Sprite sesacik;
    public Sprite seskapali;
    public bool isitloaded;
    /// <summary>
    /// Objects tagged "Tarla". Only those named tarla2 and tarla3 are saved, each as the isTrigger
    /// state of its BoxCollider.
    /// </summary>
    public GameObject[] tarlalar;
    /// <summary>
    /// Saved entry i is paired with farms[i] by its position in the search result. A farm gets back
    /// its own crop only if the tag search returns the farms in the same order as it did when
    /// saving.
    /// </summary>
    public GameObject[] farms;
    /// <summary>
    /// bsv0 to bsv4 are instantiated when a farm's saved child name is "BugdaySv0(Clone)" to
    /// "BugdaySv4(Clone)".
    /// </summary>
    public GameObject bsv0;
    public GameObject bsv1;
    public GameObject bsv2;
    public GameObject bsv3;
    public GameObject bsv4;
    /// <summary>
    /// msv0 to msv3 are instantiated for the saved names "MisirSv0(Clone)" to "MisirSv3(Clone)".
    /// </summary>
    public GameObject msv0;
    public GameObject msv1;
    public GameObject msv2;
    public GameObject msv3;
    /// <summary>
    /// Put on a farm's renderer each time a crop is restored on it.
    /// </summary>
    public Material pted;

	void Start ()
    {
        // A Gamelog kept from an earlier visit to this scene gives way to this one, which the
        // scene's buttons call.
        foreach (SaveSystem eski in FindObjectsOfType(typeof(SaveSystem)))
            if (eski != this) Destroy(eski.gameObject);
        // Keeping the object makes isload and the prefab references outlive the "Map" load, so
        // OnLevelWasLoaded runs on this instance there.
        DontDestroyOnLoad(this.transform.gameObject);
        isitloaded = false;
	}
	

	void Update ()
    {
       
    }

    public void Save()
    {
        // Everything is looked up when Save is called, so it needs a loaded scene that contains
        // RCCCanvas and Silolar. GameObject.Find returns null for a missing name.
        farms = GameObject.FindGameObjectsWithTag("Farm");
        for(int i=0;i<=farms.Length-1;i++)
        {
            if (farms[i].transform.childCount <= 0)
            {
                // An empty farm is stored as "bos". No prefab name matches it, so the restore
                // leaves that farm empty.
                PlayerPrefs.SetString("TarlaE" + i, "bos");
            }
            else if(farms[i].transform.childCount > 0)
            {
                // Only the first child's name is stored. For example, a farm at index 2 whose
                // child is "MisirSv1(Clone)" writes "TarlaE2" = "MisirSv1(Clone)", and the restore
                // instantiates msv1 there.
                PlayerPrefs.SetString("TarlaE" + i, farms[i].transform.GetChild(0).gameObject.name);
            }
        }
        market = GameObject.Find("RCCCanvas").transform.FindChild("Tablet").FindChild("Market").gameObject;
        silo = GameObject.Find("Silolar").transform.FindChild("BugdaySilo").gameObject;
        // Both stocks are read from the Silolar on BugdaySilo, the same component the restore
        // writes back into.
        wheat = silo.GetComponent<Silolar>().bugdayDepo;
        misir = silo.GetComponent<Silolar>().misirDepo;
        Debug.Log(misir);
        // The money counter lives on the GameLog of the camera object that Market references.
        vehiclecam =market.GetComponent<Market>().camera;
        money = vehiclecam.GetComponent<GameLog>().money;
        // This takes every active Rigidbody, not only vehicles. Each is saved by object name and
        // world position, and the restore skips any name it does not recognise.
        vehicles = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
        tarlalar = GameObject.FindGameObjectsWithTag("Tarla");
        if (tarlalar != null)
        {
            foreach (GameObject tarla in tarlalar)
            {
                if (tarla.gameObject.name == "tarla2")
                {
                    // A BoxCollider whose isTrigger is false is stored as false, and anything else
                    // as true. The restore copies the bool straight back into isTrigger.
                    if (tarla.gameObject.GetComponent<BoxCollider>().isTrigger == false)
                    {
                        PlayerPrefsX.SetBool("Tarla2", false);
                    }
                    else
                    {
                        PlayerPrefsX.SetBool("Tarla2", true);
                    }
                }
                else if (tarla.gameObject.name == "tarla3")
                {
                    if (tarla.gameObject.GetComponent<BoxCollider>().isTrigger == false)
                    {
                        PlayerPrefsX.SetBool("Tarla3", false);
                    }
                    else
                    {
                        PlayerPrefsX.SetBool("Tarla3", true);
                    }
                }
            }
        }
        // z ends equal to vehicles.Length. For example, three Rigidbodies write Vehicle0 to
        // Vehicle2 and Position0 to Position2, and then "Uzunlugu" = 3. The restore loop stops at
        // that count, so keys left over from a longer earlier save are never read.
        int z = 0;
        for (int i = 0; i <= vehicles.Length-1; i++)
        {
            PlayerPrefs.SetString("Vehicle" + i, vehicles[i].gameObject.name);
            PlayerPrefsX.SetVector3("Position"+i, vehicles[i].gameObject.transform.position);
            Debug.Log(vehicles[i].name);
            z++;
        }
        PlayerPrefs.SetInt("Uzunlugu", z);
        PlayerPrefs.SetInt("Money", money);
        PlayerPrefs.SetFloat("Wheat", wheat);
        PlayerPrefs.SetFloat("Misir", misir);
        Debug.Log(z);
        // These read back the values just written and only log them.
        Debug.Log(PlayerPrefs.GetFloat("Wheat"));
        Debug.Log(PlayerPrefs.GetFloat("Misir"));
    }
    public void Load()
    {
        // Set before the scene load so the OnLevelWasLoaded handler on this surviving object runs
        // the restore. The AudioSource on this object is stopped first.
        isload = true;
        this.gameObject.GetComponent<AudioSource>().Stop();
        Application.LoadLevel("Map");
    }
    public void NewGame()
    {
        // Only activates the GoesToTutorial object under Canvas. It loads no scene.
        GameObject.Find("Canvas").transform.FindChild("GoesToTutorial").gameObject.SetActive(true);
    }
    public void StartNewGame()
    {
        // With isload false, the restore block is skipped and "Map" keeps its own scene content.
        isload = false;
        this.gameObject.GetComponent<AudioSource>().Stop();
        Application.LoadLevel("Map");
    }
    public void GoesTutorial()
    {
        // Loads "Tutorial" without changing isload or stopping the audio.
        Application.LoadLevel("Tutorial");
    }
    public void SesAcKapa()
    {
        // Any volume above 0 counts as on. For example, 0.5 goes to 0 and shows seskapali. From 0
        // the second test (0 < 1) sets the volume to 1 and shows sesacik. The else-if lets only
        // one branch run per press.
        if (this.gameObject.GetComponent<AudioSource>().volume > 0)
        {
            this.gameObject.GetComponent<AudioSource>().volume = 0;
            GameObject.Find("Canvas").transform.FindChild("ses").GetComponent<Image>().sprite = seskapali;
        }
        else if (this.gameObject.GetComponent<AudioSource>().volume < 1)
        {
            this.gameObject.GetComponent<AudioSource>().volume = 1;
            GameObject.Find("Canvas").transform.FindChild("ses").GetComponent<Image>().sprite = sesacik;
        }
    }
    void OnLevelWasLoaded(int level)
    {
        // Restores only when the scene at build index 1 loads after Load(); StartNewGame sets
        // isload false, even after an earlier Load, so a new game skips this block.
        if(level ==1 && isload)
        {
            // The farms are searched again because the arrays from Save point into the previous
            // scene.
            farms = GameObject.FindGameObjectsWithTag("Farm");
            for (int i=0;i<=farms.Length-1;i++)
            {
                // The saved name picks the prefab. Wheat stages sit at local y -0.27. The misir
                // stages sit at 0.93, 1.34, 1.34 and 2.22. "bos" or a missing key matches nothing.
                if(PlayerPrefs.GetString("TarlaE"+i)=="BugdaySv0(Clone)")
                {
                    GameObject bugdaysv0 = Instantiate(bsv0) as GameObject;
                    // Parenting comes before localPosition, so the offset is measured from the
                    // farm.
                    bugdaysv0.transform.parent = farms[i].transform;                   
                    farms[i].GetComponent<Renderer>().material = pted;
                    bugdaysv0.transform.localPosition = new Vector3(0, -0.27f, 0);
                }
                else if(PlayerPrefs.GetString("TarlaE"+i)== "BugdaySv1(Clone)")
                {
                    GameObject bugdaysv1 = Instantiate(bsv1) as GameObject;
                    bugdaysv1.transform.parent = farms[i].transform;
                    bugdaysv1.transform.localPosition = new Vector3(0, -0.27f, 0);
                    farms[i].GetComponent<Renderer>().material = pted;
                }
                else if (PlayerPrefs.GetString("TarlaE" + i) == "BugdaySv2(Clone)")
                {
                    GameObject bugdaysv2 = Instantiate(bsv2) as GameObject;
                    bugdaysv2.transform.parent = farms[i].transform;
                    bugdaysv2.transform.localPosition = new Vector3(0, -0.27f, 0);
                    farms[i].GetComponent<Renderer>().material = pted;
                }
                else if (PlayerPrefs.GetString("TarlaE" + i) == "BugdaySv3(Clone)")
                {
                    GameObject bugdaysv3 = Instantiate(bsv3) as GameObject;
                    bugdaysv3.transform.parent = farms[i].transform;
                    bugdaysv3.transform.localPosition = new Vector3(0, -0.27f, 0);
                    farms[i].GetComponent<Renderer>().material = pted;
                }
                else if (PlayerPrefs.GetString("TarlaE" + i) == "BugdaySv4(Clone)")
                {
                    GameObject bugdaysv4 = Instantiate(bsv4) as GameObject;
                    bugdaysv4.transform.parent = farms[i].transform;
                    bugdaysv4.transform.localPosition = new Vector3(0, -0.27f, 0);
                    farms[i].GetComponent<Renderer>().material = pted;
                }
                else if (PlayerPrefs.GetString("TarlaE" + i) == "MisirSv0(Clone)")
                {
                    GameObject misirsv0 = Instantiate(msv0) as GameObject;
                    misirsv0.transform.parent = farms[i].transform;
                    misirsv0.transform.localPosition = new Vector3(0, 0.93f, 0);
                    farms[i].GetComponent<Renderer>().material = pted;
                }
                else if (PlayerPrefs.GetString("TarlaE" + i) == "MisirSv1(Clone)")
                {
                    GameObject misirsv1 = Instantiate(msv1) as GameObject;
                    misirsv1.transform.parent = farms[i].transform;
                    misirsv1.transform.localPosition = new Vector3(0, 1.34f, 0);
                    farms[i].GetComponent<Renderer>().material = pted;
                }
                else if (PlayerPrefs.GetString("TarlaE" + i) == "MisirSv2(Clone)")
                {
                    GameObject misirsv2 = Instantiate(msv2) as GameObject;
                    misirsv2.transform.parent = farms[i].transform;
                    misirsv2.transform.localPosition = new Vector3(0, 1.34f, 0);
                    farms[i].GetComponent<Renderer>().material = pted;
                }
                else if (PlayerPrefs.GetString("TarlaE" + i) == "MisirSv3(Clone)")
                {
                    GameObject misirsv3 = Instantiate(msv3) as GameObject;
                    misirsv3.transform.parent = farms[i].transform;
                    misirsv3.transform.localPosition = new Vector3(0, 2.22f, 0);
                    farms[i].GetComponent<Renderer>().material = pted;
                }
            }
            tarlalar = GameObject.FindGameObjectsWithTag("Tarla"); 
            this.gameObject.GetComponent<AudioSource>().Stop();
            // The Rigidbodies in the freshly loaded scene are gathered before anything is
            // instantiated, so only the scene's own objects are destroyed. Unity defers Destroy to
            // the end of the frame.
            Rigidbody[] vehiclestoKill = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
            foreach (Rigidbody stuff in vehiclestoKill)
            {
                Destroy(stuff.gameObject);
            }
            foreach (GameObject tarla in tarlalar)
            {
                if (tarla.gameObject.name == "tarla2")
                {
                    // Each isTrigger comes back from the bool Save wrote for that name.
                    tarla.gameObject.GetComponent<BoxCollider>().isTrigger = PlayerPrefsX.GetBool("Tarla2");
                }
                else if (tarla.gameObject.name == "tarla3")
                {
                    tarla.gameObject.GetComponent<BoxCollider>().isTrigger = PlayerPrefsX.GetBool("Tarla3");
                }
            }
            market = GameObject.Find("RCCCanvas").transform.FindChild("Tablet").FindChild("Market").gameObject;
            vehiclecam = market.GetComponent<Market>().camera;
            silo = GameObject.Find("Silolar").transform.FindChild("BugdaySilo").gameObject;
            silo.GetComponent<Silolar>().bugdayDepo =PlayerPrefs.GetFloat("Wheat");
            silo.GetComponent<Silolar>().misirDepo = PlayerPrefs.GetFloat("Misir");
            // The camera is detached and its car references are cleared before the restored
            // vehicles are passed to carSwitch.
            vehiclecam.transform.parent = null;
            vehiclecam.GetComponent<RCCCarCamera>().playerCar = null;
            vehiclecam.GetComponent<RCCCarCamera>().playerRigid = null;
            vehiclecam.GetComponent<GameLog>().money = PlayerPrefs.GetInt("Money");
            // PlayerPrefs.GetInt returns 0 for a missing key, so without a saved "Uzunlugu" no
            // vehicles are created.
            int LENGTH = PlayerPrefs.GetInt("Uzunlugu");
            for(int i=0;i<LENGTH; i++)
            {
                // Entry i pairs the name and position written together in Save. Only position was
                // saved, so each vehicle is created with Quaternion.identity rotation.
                Vector3 TempPos = PlayerPrefsX.GetVector3("Position"+i);
                string TempName = PlayerPrefs.GetString("Vehicle" + i);
                Debug.Log(i);
                // Both the bare name and the name Instantiate gives a clone are accepted, so
                // either maps to the same Market prefab.
                if(TempName =="BizonHarvester" || TempName == "BizonHarvester(Clone)")
                {
                    GameObject bizonaraba = Instantiate(market.GetComponent<Market>().harvesters[0], TempPos, Quaternion.identity) as GameObject;
                    vehiclecam.GetComponent<carSwitch>().LoadCars(bizonaraba);
                    // Drivable vehicles are registered with carSwitch.LoadCars and start with
                    // RCCCarControllerV2 disabled.
                    bizonaraba.GetComponent<RCCCarControllerV2>().enabled = false;
                }
                else if(TempName =="NewHolland" || TempName == "NewHolland(Clone)")
                {
                    GameObject nha = Instantiate(market.GetComponent<Market>().tractors[2], TempPos, Quaternion.identity) as GameObject;
                    // Only this tractor has its cockpit Doluluk gauge pointed at Market's doluluk.
                    nha.transform.FindChild("ekran").FindChild("Canvas").FindChild("Doluluk").GetComponent<CockpitStatsDol>().referans = market.GetComponent<Market>().doluluk;
                    vehiclecam.GetComponent<carSwitch>().LoadCars(nha);
                    nha.GetComponent<RCCCarControllerV2>().enabled = false;
                }
                else if(TempName =="HurlimannH490" || TempName== "HurlimannH490(Clone)")
                {
                    GameObject hurlimanh490 = Instantiate(market.GetComponent<Market>().tractors[0], TempPos, Quaternion.identity) as GameObject;
                    vehiclecam.GetComponent<carSwitch>().LoadCars(hurlimanh490);
                    hurlimanh490.GetComponent<RCCCarControllerV2>().enabled = false;
                }
                else if(TempName =="Casei" || TempName=="Casei(Clone)")
                {
                    GameObject casei = Instantiate(market.GetComponent<Market>().tractors[1], TempPos, Quaternion.identity) as GameObject;
                    vehiclecam.GetComponent<carSwitch>().LoadCars(casei);
                    casei.GetComponent<RCCCarControllerV2>().enabled = false;
                }
                else if(TempName=="Trailer" || TempName=="Trailer(Clone)")
                {
                    GameObject trailer = Instantiate(market.GetComponent<Market>().trailers[0], TempPos, Quaternion.identity) as GameObject;
                    // Trailers and implements are not registered with carSwitch. Their
                    // AttachPoint's Attacher gets Market's attach, and trailers also get doluluk
                    // on their Ekin.
                    trailer.transform.FindChild("AttachPoint").GetComponent<Attacher>().attach = market.GetComponent<Market>().attach;
                    trailer.transform.GetComponentInChildren<Ekin>().doluluk = market.GetComponent<Market>().doluluk;
                }
                else if(TempName =="DevTrailer" || TempName == "DevTrailer(Clone)")
                {
                    GameObject devtrailer = Instantiate(market.GetComponent<Market>().trailers[1], TempPos, Quaternion.identity) as GameObject;
                    devtrailer.transform.FindChild("AttachPoint").GetComponent<Attacher>().attach = market.GetComponent<Market>().attach;
                    devtrailer.transform.GetComponentInChildren<Ekin>().doluluk = market.GetComponent<Market>().doluluk;
                }
                else if(TempName =="CapelloHarvester" || TempName =="CapelloHarvester(Clone)")
                {
                    GameObject capello = Instantiate(market.GetComponent<Market>().harvesters[1], TempPos, Quaternion.identity) as GameObject;
                    vehiclecam.GetComponent<carSwitch>().LoadCars(capello);
                    capello.GetComponent<RCCCarControllerV2>().enabled = false;
                }
                else if(TempName =="HasatAleti" || TempName =="HasatAleti(Clone)")
                {
                    GameObject hasatAleti = Instantiate(market.GetComponent<Market>().harvesters[2],TempPos,Quaternion.identity) as GameObject;
                    hasatAleti.transform.FindChild("AttachPoint").GetComponent<Attacher>().attach = market.GetComponent<Market>().attach;
                }
                 else if(TempName =="MisirAleti" || TempName =="MisirAleti(Clone)")
                {
                    GameObject misirAleti = Instantiate(market.GetComponent<Market>().harvesters[3],TempPos,Quaternion.identity) as GameObject;
                    misirAleti.transform.FindChild("AttachPoint").GetComponent<Attacher>().attach = market.GetComponent<Market>().attach;
                }
                else if(TempName =="BuyukPulluk" || TempName =="BuyukPulluk(Clone)")
                {
                    GameObject buyukpulluk = Instantiate(market.GetComponent<Market>().culcivators[1],TempPos,Quaternion.identity) as GameObject;
                    buyukpulluk.transform.FindChild("AttachPoint").GetComponent<Attacher>().attach = market.GetComponent<Market>().attach;
                }
                else if(TempName =="Pulluk" || TempName =="Pulluk(Clone)")
                {
                    GameObject pulluk = Instantiate(market.GetComponent<Market>().culcivators[0],TempPos,Quaternion.identity) as GameObject;
                    pulluk.transform.FindChild("AttachPoint").GetComponent<Attacher>().attach = market.GetComponent<Market>().attach;
                }
                else if(TempName =="Planter" || TempName =="Planter(Clone)")
                {
                    GameObject planter = Instantiate(market.GetComponent<Market>().seeders[0],TempPos,Quaternion.identity) as GameObject;
                    planter.transform.FindChild("AttachPoint").GetComponent<Attacher>().attach = market.GetComponent<Market>().attach;
                    // Planters also receive doluluk and the two crop sprites from Market.
                    planter.transform.GetComponent<Planter>().doluluk = market.GetComponent<Market>().doluluk;
                    planter.transform.GetComponent<Planter>().wheatsprite = market.GetComponent<Market>().wheat;
                    planter.transform.GetComponent<Planter>().misirsprite = market.GetComponent<Market>().misir;
                }
                else if(TempName =="DevPlanter" || TempName =="DevPlanter(Clone)")
                {
                    GameObject DevPlanter = Instantiate(market.GetComponent<Market>().seeders[1],TempPos,Quaternion.identity) as GameObject;
                    DevPlanter.transform.FindChild("AttachPoint").GetComponent<Attacher>().attach = market.GetComponent<Market>().attach;
                    DevPlanter.transform.GetComponent<Planter>().doluluk = market.GetComponent<Market>().doluluk;
                    DevPlanter.transform.GetComponent<Planter>().wheatsprite = market.GetComponent<Market>().wheat;
                    DevPlanter.transform.GetComponent<Planter>().misirsprite = market.GetComponent<Market>().misir;
                }
                
            }
            // Called once, after every restored vehicle has been passed to LoadCars.
            vehiclecam.GetComponent<carSwitch>().LoadedGame();

        }
    }
}
