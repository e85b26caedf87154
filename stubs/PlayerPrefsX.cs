// Stand-in for the PlayerPrefsX helper: bools and Vector3s kept through PlayerPrefs.
using UnityEngine;

public class PlayerPrefsX {

	public static void SetBool(string name, bool value){
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static bool GetBool(string name){
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static void SetVector3(string key, Vector3 vector){
		PlayerPrefs.SetFloat(key + "_x", vector.x);
		PlayerPrefs.SetFloat(key + "_y", vector.y);
		PlayerPrefs.SetFloat(key + "_z", vector.z);
	}

	public static Vector3 GetVector3(string key){
		return new Vector3(PlayerPrefs.GetFloat(key + "_x"), PlayerPrefs.GetFloat(key + "_y"), PlayerPrefs.GetFloat(key + "_z"));
	}
}
