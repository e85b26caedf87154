using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An example RCC dashboard display, driven by the RCCDashboardInputs component.
/// </summary>
[RequireComponent(typeof(RCCDashboardInputs))]
public class RCCUIDashboardDisplay : MonoBehaviour {

    /// <summary>
    /// The attached RCCDashboardInputs component, drives this display
    /// </summary>
    RCCDashboardInputs inputs;
    /// <summary>
    /// Displays RPM
    /// </summary>
    public Text RPMLabel;
    /// <summary>
    /// Displays actual speed 
    /// </summary>
    public Text KMHLabel;
    /// <summary>
    /// Displays the current engine gear
    /// </summary>
    public Text GearLabel;

    void Start () {
        // RequireComponent guarantees RCCDashboardInputs is present, so it is fetched once here.
        this.inputs = GetComponent<RCCDashboardInputs>();
    }
	
	void Update () {
        this.RPMLabel.text = this.inputs.RPM.ToString("0");
        this.KMHLabel.text = this.inputs.KMH.ToString("0");
        // Gear is zero-indexed, so 0 shows "1" and 2 shows "3"; any negative gear shows "R".
        this.GearLabel.text = this.inputs.Gear>=0?(1+this.inputs.Gear).ToString("0"):"R";
    }
}
