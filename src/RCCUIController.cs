using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An example of a method for providing user input from a UI element.
/// Can be used for accelerator, brake and steering input.
/// </summary>
public class RCCUIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// How quickly the input increases towards 1 when player is interacting with the UI element.
    /// </summary>
    public float sensitivity = 3f;
    /// <summary>
    /// The input value set by this UI element.  Will be between 0 and 1.
    /// </summary>
    public float input = 0f;

    bool pressing = false;

    public void OnPointerDown(PointerEventData eventData)
    {
        this.pressing = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.pressing = false;
    }

    /// <summary>
    /// Input ramps linearly. At sensitivity 3, a held press goes from 0 to 1 in about a third of a
    /// second, and a released one falls back just as fast.
    /// </summary>
    void Update()
    {
        if(this.pressing)
        {
            this.input += Time.deltaTime * this.sensitivity;
        }
        else
        {
            this.input -= Time.deltaTime * this.sensitivity;
        }

        // The clamp comes after the step, so a long frame that overshoots still leaves input
        // within 0..1.
        if (this.input < 0)
            this.input = 0;

        if (this.input > 1)
            this.input = 1;
    }
}
