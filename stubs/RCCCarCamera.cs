// Stand-in for Realistic Car Controller's following camera. Plain: nothing is rendered; it keeps the
// car it follows and its offsets.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour {

	public Transform playerCar;
	public Rigidbody playerRigid;
	public float height = 5f;
	public float distance = 8f;
}
