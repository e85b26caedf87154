/*
 * Shows money each frame as currency with two decimals in the current culture.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLog : MonoBehaviour {
	public int money;

	public Text moneyText;
	void Start () {
	}
	
	void Update () {
      moneyText.text = money.ToString("C2");
	
	}
}
