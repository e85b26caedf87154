using UnityEngine;

public class TabletPC : MonoBehaviour
{
    public GameObject tablet;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    /// <summary>
    /// Toggles the tablet between shown and hidden.
    /// </summary>
    public void OnClick()
    {
        if(!tablet.activeSelf)
        {
            tablet.SetActive(true);
        }
        else
        {
            
            tablet.SetActive(false);
        }
    }
}
