/*
 * Hitches and unhitches farm implements to a tractor or harvester when a UI button is pressed. The
 * implement's Attacher trigger fills in vehicle and arac and shows this button when a hitch named
 * "Attacher" touches it. Each press either attaches or detaches, depending on the Attacher's
 * isAttached flag. Attaching reparents the implement under the hitch's parent and sets its pose,
 * joint or physics by implement name, then loads the doluluk slider with its fill level. Detaching
 * undoes this, resets the slider and, for tractor implements, clears both references and hides the
 * button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AttachButton : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    /// <summary>
    /// Object carrying the implement's Attacher; its parent is the implement that is actually
    /// moved, and that parent's name or tag picks the attach branch.
    /// </summary>
    public GameObject vehicle;
    /// <summary>
    /// The hitch object the implement touched; its parent is the body the implement becomes a child
    /// of.
    /// </summary>
    public GameObject arac;
    public bool isAttached;
    /// <summary>
    /// Shows the hitched implement's stored amount; set to 0 on every detach.
    /// </summary>
    public Slider doluluk;
    Quaternion trailerpos;
    bool istrailer;
    public void OnPointerDown(PointerEventData eventData){
    // Played first: unhitching hides this button, and a hidden AudioSource plays nothing.
    gameObject.GetComponent<AudioSource>().Play();
    // Branches on the implement's own Attacher flag rather than this class's isAttached field.
    if(vehicle.GetComponent<Attacher>().isAttached == false){
        // Both the prefab name and the "(Clone)" suffix that Instantiate adds are accepted.
        if(arac.gameObject.name == "Attacher" && (vehicle.transform.parent.name == "Trailer" || vehicle.transform.parent.name == "Trailer(Clone)")){
            trailerpos = vehicle.transform.parent.transform.rotation;
              // After reparenting, copying the hitch's localPosition puts the trailer where the
              // hitch sits in the same parent space.
              vehicle.transform.parent.transform.parent = arac.transform.parent.transform;
              vehicle.transform.parent.localPosition = arac.transform.localPosition;
              // The joint ties the trailer to the tractor body, so physics pulls it along as a
              // towed load.
              vehicle.transform.parent.GetComponent<ConfigurableJoint>().connectedBody = arac.transform.parent.GetComponent<Rigidbody>();
              vehicle.GetComponent<Attacher>().isAttached = true;
              // Hitched trailers get mass 5 and drag 75; unhitching restores mass 500 and drag 25.
              vehicle.transform.parent.GetComponent<Rigidbody>().mass = 5f;
               vehicle.transform.parent.GetComponent<Rigidbody>().drag = 75f;
               
               // Fill level comes from the Ekin component found in the trailer's children.
               doluluk.value = vehicle.transform.parent.GetComponentInChildren<Ekin>().trailerDepo;
               doluluk.maxValue = vehicle.transform.parent.GetComponentInChildren<Ekin>().maxCapacity;
        }
        else if(arac.gameObject.name == "Attacher" && (vehicle.transform.parent.name == "DevTrailer" || vehicle.transform.parent.name == "DevTrailer(Clone)")){
            // Same as the trailer branch, except the rotation is not stored.
            vehicle.transform.parent.transform.parent = arac.transform.parent.transform;
              vehicle.transform.parent.localPosition = arac.transform.localPosition;
              vehicle.transform.parent.GetComponent<ConfigurableJoint>().connectedBody = arac.transform.parent.GetComponent<Rigidbody>();
              vehicle.GetComponent<Attacher>().isAttached = true;
              vehicle.transform.parent.GetComponent<Rigidbody>().mass = 5f;
               vehicle.transform.parent.GetComponent<Rigidbody>().drag = 75f;
               
               doluluk.value = vehicle.transform.parent.GetComponentInChildren<Ekin>().trailerDepo;
               doluluk.maxValue = vehicle.transform.parent.GetComponentInChildren<Ekin>().maxCapacity;
        }else if(arac.gameObject.name == "Attacher" && vehicle.transform.parent.name == "Planter" || vehicle.transform.parent.name == "Planter(Clone)"){
                // A trigger collider and a kinematic body let the planter ride rigidly as a child
                // without colliding with the tractor.
                vehicle.transform.parent.GetComponent<Collider>().isTrigger = true;
                vehicle.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
                vehicle.transform.parent.transform.parent = arac.transform.parent.transform;
                // Default mounting pose; the check below then sets the final pose for the tractor
                // model.
                vehicle.transform.parent.localPosition = new Vector3(0f,-1.26f,-1.479f);
                vehicle.transform.parent.localEulerAngles = new Vector3(0.0756106f,180f,359.9223f);
                vehicle.GetComponent<Attacher>().isAttached = true;
                // A NewHolland tractor uses its own offset; every other parent gets the default
                // pose.
                if(arac.transform.parent.name == "NewHolland" || arac.transform.parent.name == "NewHolland(Clone)"){
                    vehicle.transform.parent.localPosition = new Vector3(-0.171f,-1.26f,-2.15f);
                vehicle.transform.parent.localEulerAngles = new Vector3(0.0756106f,180f,359.9223f);
                }else{
                    vehicle.transform.parent.localPosition = new Vector3(0f,-1.26f,-1.479f);
                vehicle.transform.parent.localEulerAngles = new Vector3(0.0756106f,180f,359.9223f);
                 
                }
                // Planter reports its seed amount in ekinmiktar and its capacity in maxekin.
                doluluk.value = vehicle.transform.parent.GetComponent<Planter>().ekinmiktar;
              doluluk.maxValue = vehicle.transform.parent.GetComponent<Planter>().maxekin;
        }else if(arac.gameObject.name == "Attacher" && (vehicle.transform.parent.name == "DevPlanter" || vehicle.transform.parent.name == "DevPlanter(Clone)")){
                    // Same mounting as the planter, but placed 1 unit further back on z for both
                    // tractor types.
                    doluluk.value =0;
                    vehicle.transform.parent.GetComponent<Collider>().isTrigger = true;
                vehicle.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
                vehicle.transform.parent.transform.parent = arac.transform.parent.transform;
                vehicle.transform.parent.localPosition = new Vector3(0f,-1.26f,-1.479f);
                vehicle.transform.parent.localEulerAngles = new Vector3(0.0756106f,180f,359.9223f);
                vehicle.GetComponent<Attacher>().isAttached = true;
                if(arac.transform.parent.name == "NewHolland" || arac.transform.parent.name == "NewHolland(Clone)"){
                    vehicle.transform.parent.localPosition = new Vector3(-0.171f,-1.26f,-3.15f);
                vehicle.transform.parent.localEulerAngles = new Vector3(0.0756106f,180f,359.9223f);
                }else{
                    vehicle.transform.parent.localPosition = new Vector3(0f,-1.26f,-3.479f);
                vehicle.transform.parent.localEulerAngles = new Vector3(0.0756106f,180f,359.9223f);
                 
                }
                doluluk.value = vehicle.transform.parent.GetComponent<Planter>().ekinmiktar;
              doluluk.maxValue = vehicle.transform.parent.GetComponent<Planter>().maxekin;
        }else if(arac.gameObject.name == "Attacher" && vehicle.transform.parent.name == "Pulluk" || vehicle.transform.parent.name == "Pulluk(Clone)"){
                // Plough branch: the mounting is as for the planter, but the slider is not
                // touched, so it keeps its previous value.
                vehicle.transform.parent.GetComponent<Collider>().isTrigger = true;
                vehicle.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
                vehicle.transform.parent.transform.parent = arac.transform.parent.transform;
                vehicle.transform.parent.localPosition = new Vector3(-0.041f,-1.204f,-1.44f);
                vehicle.transform.parent.localEulerAngles = new Vector3(359.3595f,90f,1.460887f);
                vehicle.GetComponent<Attacher>().isAttached = true;
                if(arac.transform.parent.name == "NewHolland" || arac.transform.parent.name == "NewHolland(Clone)"){
                    vehicle.transform.parent.localPosition = new Vector3(-0.186f,-1.185f,-1.929f);
                vehicle.transform.parent.localEulerAngles = new Vector3(359.3595f,90f,1.460887f);
                }else{
                vehicle.transform.parent.localPosition = new Vector3(-0.041f,-1.204f,-1.44f);
                vehicle.transform.parent.localEulerAngles = new Vector3(359.3595f,90f,1.460887f);
                }
        }else if(arac.gameObject.name == "Attacher" && vehicle.transform.parent.name == "BuyukPulluk" || vehicle.transform.parent.name == "BuyukPulluk(Clone)"){
                // Large plough uses exactly the same poses as the plough.
                vehicle.transform.parent.GetComponent<Collider>().isTrigger = true;
                vehicle.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
                vehicle.transform.parent.transform.parent = arac.transform.parent.transform;
                vehicle.transform.parent.localPosition = new Vector3(-0.041f,-1.204f,-1.44f);
                vehicle.transform.parent.localEulerAngles = new Vector3(359.3595f,90f,1.460887f);
                vehicle.GetComponent<Attacher>().isAttached = true;
                if(arac.transform.parent.name == "NewHolland" || arac.transform.parent.name == "NewHolland(Clone)"){
                    vehicle.transform.parent.localPosition = new Vector3(-0.186f,-1.185f,-1.929f);
                vehicle.transform.parent.localEulerAngles = new Vector3(359.3595f,90f,1.460887f);
                }else{
                vehicle.transform.parent.localPosition = new Vector3(-0.041f,-1.204f,-1.44f);
                vehicle.transform.parent.localEulerAngles = new Vector3(359.3595f,90f,1.460887f);
                }
        }else if(arac.gameObject.name == "Attacher"  && arac.transform.parent.transform.parent != null && (arac.transform.parent.transform.parent.transform.parent.tag == "Harvester")){
                // Only headers tagged HasatBaslik or MisirBaslik attach to a harvester hitch;
                // other implements are ignored.
                if(vehicle.transform.parent.tag == "HasatBaslik" || vehicle.transform.parent.tag == "MisirBaslik"){
                    vehicle.transform.parent.transform.parent = arac.transform.parent.transform;
                    vehicle.transform.parent.localPosition = arac.transform.localPosition;
                    // The header takes the hitch's local rotation as well as its position.
                    vehicle.transform.parent.localRotation = arac.transform.localRotation;
                    vehicle.GetComponent<Attacher>().isAttached = true;
                    vehicle.transform.parent.GetComponent<Collider>().isTrigger = true;
                vehicle.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
                // Header fill level comes from its Harvest component's depo and maxdepo.
                doluluk.value = vehicle.transform.parent.GetComponent<Harvest>().depo;
                doluluk.maxValue = vehicle.transform.parent.GetComponent<Harvest>().maxdepo;
                }
        }
    }
    else if(vehicle.transform.parent.transform.parent.tag == "Tractor"){
        // Already attached and the implement's parent is tagged Tractor: towed trailers are
        // released from the joint.
        if(vehicle.transform.parent.name == "Trailer" || vehicle.transform.parent.name == "DevTrailer" || vehicle.transform.parent.name == "Trailer(Clone)" || vehicle.transform.parent.name == "DevTrailer(Clone)"){
            vehicle.GetComponent<Attacher>().isAttached = false;
            // Deactivating does not stop the rest of this method; it stops Update, which would
            // otherwise read vehicle after it is cleared below.
            this.gameObject.SetActive(false);
            doluluk.value = 0;
            vehicle.transform.parent.GetComponent<Rigidbody>().mass = 500f;
            vehicle.transform.parent.GetComponent<Rigidbody>().drag = 25f;
            vehicle.transform.parent.transform.parent = null;
            // The joint is disconnected after unparenting, so the trailer stands free.
            vehicle.transform.parent.GetComponent<ConfigurableJoint>().connectedBody = null;
            // Clearing both references lets the next trigger contact assign a new implement.
            vehicle = null;
            arac = null;  
        }
        else{
        // Mounted implements: the tractor's maxspeed is set to 25, read through the parent chain
        // before that chain is broken.
        vehicle.transform.parent.transform.parent.GetComponent<RCCCarControllerV2>().maxspeed = 25f;
        // Set while still a child, so the offset is relative to the tractor; unparenting then
        // keeps this world position beside it.
        vehicle.transform.parent.transform.localPosition = new Vector3(2f,-1.204f,-2f);
        vehicle.transform.parent.transform.parent = null;
        // Collisions and physics come back once the implement stands on its own.
        vehicle.transform.parent.transform.GetComponent<Collider>().isTrigger = false;
        vehicle.transform.parent.transform.GetComponent<Rigidbody>().isKinematic = false;
        vehicle.GetComponent<Attacher>().isAttached = false;
        vehicle = null;
        arac = null;
        this.gameObject.SetActive(false);
        doluluk.value = 0;}
    }else{
        // Attached but not under a tractor, such as a harvester header: it is dropped in place,
        // and the references and button stay, so a later press can hitch it again.
        vehicle.GetComponent<Attacher>().isAttached = false;
        vehicle.transform.parent.GetComponent<Collider>().isTrigger = false;
        vehicle.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
        doluluk.value = 0;
        vehicle.transform.parent.transform.parent = null;
    }
    }

    /// <summary>
    /// Required by IPointerUpHandler; releasing the button does nothing.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData){

    }

    void Update(){
        // Runs only while the button is active, so it keeps the button shown each frame while the
        // implement stays attached.
        if(vehicle.GetComponent<Attacher>().isAttached){
            this.gameObject.SetActive(true);
            Debug.Log(vehicle.name);
        }
    }

    void Start(){
        // The button starts hidden until an Attacher trigger shows it.
        this.gameObject.SetActive(false);
        isAttached = false;
    }
}
