// Stand-in for Realistic Car Controller's vehicle controller, with this game's fuel fields. Plain:
// no driving physics; it keeps what the scripts set and whether the engine runs.
using UnityEngine;
using UnityEngine.UI;

public class RCCCarControllerV2 : MonoBehaviour {

	public float benzin;
	public float maxbenzin = 100f;
	public Slider benzindol;
	public float maxspeed = 35f;
	public float speed;
	public bool mobileController;
	public RCCUIController gasPedalUI;
	public RCCUIController brakePedalUI;
	public RCCUIController handbrakeUI;
	public RCCUIController rightArrowUI;
	public RCCUIController leftArrowUI;
	public bool engineRunning = true;

	/// <summary>0 stops the engine, 1 starts it.</summary>
	public void KillOrStartEngine(int state){
		engineRunning = state == 1;
	}
}
