// Stand-in for the Vuforia SDK, which these machines lack: only what the scripts in src/ call and
// what example/ needs to play the camera's part, kept plain. It is not Vuforia.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged (TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		Status status;
		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler> ();

		public string TrackableName => gameObject.name;
		public void RegisterTrackableEventHandler (ITrackableEventHandler handler) => handlers.Add (handler);

		// Called by the camera's stand-in in example/: sets the new status and tells each handler.
		public void SetStatus (Status newStatus)
		{
			Status previous = status;
			status = newStatus;
			foreach (ITrackableEventHandler handler in handlers.ToList ()) handler.OnTrackableStateChanged (previous, newStatus);
		}
	}

	public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour {}
	public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour {}
	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour {}
	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour {}
	public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour {}

	public abstract class Tracker
	{
		public void Stop () => Debug.Log (GetType ().Name + " stopped");
	}

	public class ObjectTracker : Tracker {}
	public class TextTracker : Tracker {}

	public class TrackerManager
	{
		public static readonly TrackerManager Instance = new TrackerManager ();
		readonly List<Tracker> trackers = new List<Tracker> ();

		// A tracker never initialised is null.
		public T GetTracker<T> () where T : Tracker => trackers.OfType<T> ().FirstOrDefault ();

		public void InitTracker<T> () where T : Tracker, new ()
		{
			if (GetTracker<T> () == null) trackers.Add (new T ());
		}
	}

	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }

		public static readonly CameraDevice Instance = new CameraDevice ();

		public bool SetFocusMode (FocusMode mode)
		{
			Debug.Log ("focus mode: " + mode);
			return true;
		}
	}

	public class VuforiaARController
	{
		public static readonly VuforiaARController Instance = new VuforiaARController ();
		Action started;
		Action<bool> paused;

		public void RegisterVuforiaStartedCallback (Action callback) => started += callback;
		public void RegisterOnPauseCallback (Action<bool> callback) => paused += callback;

		// Called by example/ when Vuforia has started, and when the app is paused or resumed.
		public void ReportStarted () => started?.Invoke ();
		public void ReportPaused (bool isPaused) => paused?.Invoke (isPaused);
	}

	[AttributeUsage (AttributeTargets.Method)]
	public class FactorySetter : Attribute {}

	public class BehaviourComponentFactory
	{
		public static BehaviourComponentFactory Instance;
	}

	public class VuforiaBehaviourComponentFactory : BehaviourComponentFactory {}
}
