/*
 * Logs one marker line at start, showing this script is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour {

	void Start () {
		Debug.Log (">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>Test is running");
	}

	void Update () {
	}
}
