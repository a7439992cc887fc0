/*
 * Keeps a static Instance pointing at itself and sets Vuforia's camera to continuous autofocus
 * when Vuforia starts and again each time the app resumes. HideAllModel hides the content of every
 * target listed in allImageTarget. KARCam moves the AR camera 100 units up and points it straight
 * down.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefaultTrackableEventsHandler : MonoBehaviour {

	public static DefaultTrackableEventsHandler Instance;

	public List<Transform> allImageTarget = new List<Transform>();

	private Transform ARCamera;
	public string lastTrackName = string.Empty;

	void Awake () {

		// An active object named ARCamera must exist when this wakes; otherwise Find returns null
		// and the .transform access throws.
		ARCamera = GameObject.Find("ARCamera").transform;

		Instance = this;
	}
	void Start () {
		Vuforia.VuforiaARController.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);
		Vuforia.VuforiaARController.Instance.RegisterOnPauseCallback(OnPaused);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void HideAllModel()
	{
		foreach (Transform imageTarget in allImageTarget) {
			// Each listed target must carry a Vuforia.DefaultsTrackableEventHandler, whose
			// OnTrackingLost deactivates the target's children.
			imageTarget.GetComponent<Vuforia.DefaultsTrackableEventHandler>().OnTrackingLost ();
		}
	}

	public void KARCam()
	{
		ARCamera.localPosition = new Vector3 (0, 100, 0);
		// A 90-degree turn about X swings the camera's forward axis from +Z to -Y, so it looks
		// down from its raised position.
		ARCamera.localRotation = Quaternion.Euler (new Vector3 (90, 0, 0));
	}

	void OnVuforiaStarted()
	{

		Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}

	private void OnPaused(bool paused)
	{
		if (!paused) // resumed
		{
			// Set again autofocus mode when app is resumed
			Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		}
	}
}
