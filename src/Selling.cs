/*
 * Sells a trailer's load while its "Ekin" object is inside this trigger. OnTriggerEnter stores the
 * Ekin and enables selling. Each frame, while the Trailer allows draining and the load's first
 * child is above local y 0, Update lowers that child and trailerDepo by 0.005 and pays the
 * VehicleCam GameLog according to ekinmod. OnTriggerExit stops the effects and clears the
 * reference. The Trailer is reached three parents above Ekin and the Rigidbody four, so the code
 * depends on that hierarchy.
 */
using UnityEngine;

public class Selling : MonoBehaviour
{
    public GameObject ekin;
    public bool canSell;
    GameObject vehicleCam;

    // Use this for initialization
    void Start ()
    {
        canSell = false;
        ekin = null;
    }
    private void Awake()
    {
        // Awake runs before Start, so vehicleCam is set before any trigger or Update uses it.
        vehicleCam = GameObject.Find("VehicleCam");
    }
    // Update is called once per frame
    void Update ()
    {
		if(ekin!=null)
        {
            // The rate is per frame. For example, lowering the load by 1 unit takes 200 frames and
            // pays 1000 for wheat or 1600 for misir.
            if (ekin.transform.GetChild(0).transform.localPosition.y > 0 && canSell && ekin.transform.parent.transform.parent.transform.parent.GetComponent<Trailer>().canDrain)
            {
                ekin.transform.GetChild(0).transform.localPosition -= new Vector3(0, 0.005f, 0);
                ekin.GetComponent<Ekin>().trailerDepo -= 0.005f;
                if (ekin.GetComponent<Ekin>().ekinmod == "wheat")
                {
                    vehicleCam.GetComponent<GameLog>().money += 5;
                }
                else if (ekin.GetComponent<Ekin>().ekinmod == "misir")
                {
                    vehicleCam.GetComponent<GameLog>().money += 8;
                }
                if (this.transform.GetComponent<AudioSource>().isPlaying == false)
                {
                    this.transform.GetComponent<AudioSource>().Play();
                }
                if (ekin.GetComponent<Ekin>().trailerDepo <= 0)
                {
                    ekin.GetComponentInParent<Animation>().Play("Romork_Kapama");
                    ekin.transform.parent.transform.parent.transform.parent.GetComponent<AudioSource>().Play();
                    // Closed as TrailerOpen closes it, so the next press opens it again.
                    ekin.transform.parent.transform.parent.transform.parent.GetComponent<Trailer>().canPlay = true;
                    ekin.transform.parent.transform.parent.transform.parent.GetComponent<Trailer>().canDrain = false;
                }
                // The vehicle is held kinematic while draining. The else branch releases it.
                ekin.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                // This runs every frame that an Ekin is present but not draining, so particles and
                // sound stay off.
                ekin.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
                ekin.transform.parent.transform.parent.transform.parent.FindChild("Dokulme").GetComponent<ParticleSystem>().Stop();
                ekin.transform.parent.transform.parent.transform.parent.FindChild("Dokulme").GetComponent<ParticleSystem>().enableEmission = false;
                this.transform.GetComponent<AudioSource>().Stop();
            }
        }
	}
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.name =="Ekin")
        {
            canSell = true;
            ekin = col.gameObject;
        }
    }
    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.name=="Ekin")
        {
            canSell = false;
            ekin.transform.parent.transform.parent.transform.parent.FindChild("Dokulme").GetComponent<ParticleSystem>().Stop();
            ekin.transform.parent.transform.parent.transform.parent.FindChild("Dokulme").GetComponent<ParticleSystem>().enableEmission = false;
            ekin.transform.parent.transform.parent.transform.parent.GetComponent<Trailer>().canDrain = false;
            ekin = null;
            this.transform.GetComponent<AudioSource>().Stop();
        }
    }
}
