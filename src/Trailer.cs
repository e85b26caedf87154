/*
 * Opens and closes the trailer by playing the Romork_Acma and Romork_Kapama clips. While canPlay
 * is true, the next action opens the trailer. TrailerOpen also plays the AudioSource. When it
 * opens the trailer while Depolama.canLoad or Selling.canSell holds and the child Ekin has
 * trailerDepo above zero, it starts the Dokulme particles and sets canDrain.
 */
using UnityEngine;

public class Trailer : MonoBehaviour
{

    /// <summary>
    /// Set true only by TrailerOpen's opening branches; every close resets it.
    /// </summary>
    public bool canDrain = false;
    public bool canPlay = true;

    void Start()
    {
        canDrain = false;
        canPlay = true;
        transform.FindChild("Dokulme").GetComponent<ParticleSystem>().Stop();
        // Stopping the system and also disabling emission keeps Dokulme from emitting until
        // TrailerOpen restarts it.
        transform.FindChild("Dokulme").GetComponent<ParticleSystem>().enableEmission = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            // A press while any clip is playing is ignored. This path never turns canDrain on or
            // starts the particles. A second press plays the closing clip and closes the trailer.
            if (canPlay && !gameObject.GetComponent<Animation>().isPlaying)
            {
                gameObject.GetComponent<Animation>().Play("Romork_Acma");
                canPlay = false;
            }
            else if(!canPlay && !gameObject.GetComponent<Animation>().isPlaying)
            {
                gameObject.GetComponent<Animation>().Play("Romork_Kapama");
                canPlay = true;
                canDrain = false;
            }

        }
    }

    public void TrailerOpen()
    {
        // Closing comes first: an open, idle trailer always closes here, whatever the Depolama or
        // Selling state.
        if (!gameObject.GetComponent<Animation>().isPlaying && !canPlay)
        {
            gameObject.GetComponent<Animation>().Play("Romork_Kapama");
            transform.GetComponent<AudioSource>().Play();
            canPlay = true;
            canDrain = false;
            transform.FindChild("Dokulme").GetComponent<ParticleSystem>().Stop();
            transform.FindChild("Dokulme").GetComponent<ParticleSystem>().enableEmission = false;
        }

        else if (GameObject.Find("Depolama").GetComponent<Depolama>().canLoad && !gameObject.GetComponent<Animation>().isPlaying && gameObject.GetComponentInChildren<Ekin>().trailerDepo > 0)
        {
            //Depo yüklemede aktif
                gameObject.GetComponent<Animation>().Play("Romork_Acma");
                transform.GetComponent<AudioSource>().Play();
                transform.FindChild("Dokulme").GetComponent<ParticleSystem>().Play();
                transform.FindChild("Dokulme").GetComponent<ParticleSystem>().enableEmission = true;
                canPlay = false;
                canDrain = true; 
            
        }

        else if (GameObject.Find("Satis").GetComponent<Selling>().canSell && !gameObject.GetComponent<Animation>().isPlaying && gameObject.GetComponentInChildren<Ekin>().trailerDepo > 0)
        {
            //Depo Satışta aktif
                gameObject.GetComponent<Animation>().Play("Romork_Acma");
                // Reached only when Depolama.canLoad is false, since the other two checks are the
                // same as in the branch above.
                transform.GetComponent<AudioSource>().Play();
                transform.FindChild("Dokulme").GetComponent<ParticleSystem>().Play();
                transform.FindChild("Dokulme").GetComponent<ParticleSystem>().enableEmission = true;
                canPlay = false;
                canDrain = true; 
            
        }

    }

}
