using UnityEngine;

/// <summary>
/// Defines the inputs to drive an RCC dashboard display
/// </summary>
public class RCCDashboardInputs : MonoBehaviour
{
    /// <summary>
    /// The car engine RPM
    /// </summary>
    public float RPM = 0f;

    /// <summary>
    /// The KMH - the current measured road speed
    /// </summary>
    public float KMH = 0f;

    /// <summary>
    /// The current gear - zero indexed, so 0 is 1st, and -1 is reverse.
    /// </summary>
	public float Gear = 0f;
}
