/*
 * Fills a trailer's Ekin from the silo stocks bugdayDepo and misirDepo, which SaveSystem saves and
 * restores. Only the object named BugdaySilo captures an Ekin and shows ekran. Drain sets canDrain
 * when the chosen stock and the load's capacity allow it. Update then moves 0.005 per frame into
 * the load by raising its first child, and it stops particles and sound when stock, capacity or
 * crop type block the transfer. Left and Right choose mod.
 */
using UnityEngine;
using UnityEngine.UI;

public class Silolar : MonoBehaviour
{
    public float bugdayDepo;
    public float misirDepo;
    public GameObject misirsprite;
    public GameObject wheatsprite;
    public string mod;
    bool canDrain;
    GameObject ekin;
    public GameObject ekran;

    // Use this for initialization
    void Start ()
    {
        this.GetComponentInChildren<ParticleSystem>().Stop();
        mod = "wheat";
    }
	
	// Update is called once per frame
	void Update ()
    {
        // A transferring branch returns early. When neither branch transfers, the method falls
        // through and stops the particles and audio.
        if (mod == "wheat" && canDrain && bugdayDepo > 0)
        {
            if(ekin.transform.GetChild(0).transform.localPosition.y<ekin.GetComponent<Ekin>().maxCapacity)
            {
                // A load holding the other crop blocks the transfer. An empty load ("none")
                // accepts either crop and is then marked with it.
                if(ekin.GetComponent<Ekin>().ekinmod == "wheat" || ekin.GetComponent<Ekin>().ekinmod == "none")
                {
                    ekin.transform.GetChild(0).GetComponent<Renderer>().material = ekin.GetComponent<Ekin>().wheat;
                    bugdayDepo -= 0.005f;
                    ekin.transform.GetChild(0).transform.localPosition += new Vector3(0, 0.005f, 0);
                    ekin.GetComponent<Ekin>().ekinmod = "wheat";
                    ekin.GetComponent<Ekin>().doluluk.value = ekin.GetComponent<Ekin>().trailerDepo;
                    return;
                }
            }
        }
        if (mod == "misir" && canDrain && misirDepo > 0)
        {
            if(ekin.transform.GetChild(0).transform.localPosition.y<ekin.GetComponent<Ekin>().maxCapacity)
            {
                if(ekin.GetComponent<Ekin>().ekinmod == "misir" || ekin.GetComponent<Ekin>().ekinmod == "none")
                {
                    ekin.transform.GetChild(0).GetComponent<Renderer>().material = ekin.GetComponent<Ekin>().misir;        
                    misirDepo -= 0.005f;
                    ekin.transform.GetChild(0).transform.localPosition += new Vector3(0, 0.005f, 0);
                    ekin.GetComponent<Ekin>().ekinmod = "misir";
                    ekin.GetComponent<Ekin>().doluluk.value = ekin.GetComponent<Ekin>().trailerDepo;
                    return;
                }
            }
            
        }
        this.GetComponentInChildren<ParticleSystem>().Stop();
        this.transform.GetComponent<AudioSource>().Stop();
    }
    void OnTriggerEnter(Collider col)
    {
        // The name test means only the object named BugdaySilo captures the Ekin.
        if (this.gameObject.name == "BugdaySilo" && col.gameObject.name == "Ekin")
        {
            ekin = col.gameObject;
            ekran.SetActive(true);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == "Ekin")
        {
            canDrain = false;
            this.GetComponentInChildren<ParticleSystem>().Stop();
            this.transform.GetComponent<AudioSource>().Stop();
            ekin = null;
            ekran.SetActive(false);
        }
    }
    /// <summary>
    /// Reads ekin without a null test, so it expects an Ekin to be inside the trigger. The particle
    /// colour is set per crop.
    /// </summary>
    public void Drain()
    {
        if (mod == "wheat" && bugdayDepo > 0)
        {
            if(ekin.transform.GetChild(0).transform.localPosition.y<ekin.GetComponent<Ekin>().maxCapacity)
            {
                this.transform.GetComponent<AudioSource>().Play();
                ekran.SetActive(false);
                this.GetComponentInChildren<ParticleSystem>().Play();
                this.GetComponentInChildren<ParticleSystem>().startColor = new Color32(109, 68, 12, 60);
                canDrain = true;
            }
        }
        else if (mod == "misir" && misirDepo > 0)
        {
            if(ekin.transform.GetChild(0).transform.localPosition.y<ekin.GetComponent<Ekin>().maxCapacity)
            {
                this.transform.GetComponent<AudioSource>().Play();
                ekran.SetActive(false);
                this.GetComponentInChildren<ParticleSystem>().Play();
                this.GetComponentInChildren<ParticleSystem>().startColor = new Color32(3, 36, 4, 60);
                canDrain = true;
            }
            
        }
    }
    public void Right()
    {
        // Right selects misir and Left selects wheat. Each shows its own sprite and hides the
        // other.
        mod = "misir";
        misirsprite.SetActive(true);
        wheatsprite.SetActive(false);
    }
    public void Left()
    {
        mod = "wheat";
        wheatsprite.SetActive(true);
        misirsprite.SetActive(false);
    }
}
