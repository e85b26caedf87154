using UnityEngine;

/// <summary>
/// Sits on an implement. Touching an object named "Attacher" while unhitched hands both objects to
/// attach's AttachButton and shows it.
/// </summary>
public class Attacher : MonoBehaviour
{
    public GameObject attach;
    public GameObject vehicle;
    public bool isAttached; 
    void Start(){
        isAttached = false;
    }
   void Update(){

   }
   void OnTriggerEnter(Collider col){
       if(col.gameObject.name == "Attacher" && isAttached == false){
           attach.GetComponent<AttachButton>().vehicle = this.gameObject;
           attach.GetComponent<AttachButton>().arac = col.gameObject;
           attach.SetActive(true);
           
           
       }
   }

   void OnTriggerExit(Collider col){
       // Only hides the button when a hitch leaves while the implement is unhitched and not
       // parented to anything.
       if(col.gameObject.name == "Attacher" && transform.parent.transform.parent== null && isAttached == false){
        attach.SetActive(false);
        attach.GetComponent<AttachButton>().vehicle = null;
        attach.GetComponent<AttachButton>().arac = null;
       }
   }
}
