using UnityEngine;

public class Capa : MonoBehaviour
{
    public Material capatext;

    Renderer rend;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnCollisionEnter(Collision col)
    {
        // Exact name match, so a clone named "Van (Clone)" never triggers this.
        if (col.gameObject.name == "Van")
        {
            // Replaces only the first material slot.
            rend.material = capatext;
        }
    }
}
