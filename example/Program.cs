// The start: plays the host's part for the scripts in src/, as Unity and the phone would. It builds
// each scene as its scene file would, with the fields the inspector wires, reports what the camera
// sees and presses what the user presses: one command a line, then a frame (see README.md).
// Arguments: BOOK BUNDLE VIDEOS TARGET...
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

GameObject chooser = new GameObject ("ChooseManager");
chooser.AddComponent<AudioSource> ();
ChooseManager book = chooser.AddComponent<ChooseManager> ();
book.currentBook = args [0];
book.pathURL = args [1];
book.tempPathURL = args [2];

Engine.buildScene = name => {
	switch (name) {
	case "BookScan":
		GameObject camera = Make ("ARCamera");
		camera.AddComponent<ComponentFactoryStarterBehaviour> ();
		DefaultTrackableEventsHandler events = camera.AddComponent<DefaultTrackableEventsHandler> ();
		camera.AddComponent<Test> ();
		camera.AddComponent<StartVuforia> ();
		Make ("BackgroundPlane", camera).AddComponent<BackgroundPlaneBehaviour> ();
		Make ("HideExcessArea", camera).AddComponent<HideExcessAreaBehaviour> ();
		Make ("CloudRecognition").AddComponent<CloudRecoBehaviour> ();
		GameObject ui = Make ("VRIntegrationHelpe");
		VRIntegrationHelpe helper = ui.AddComponent<VRIntegrationHelpe> ();
		helper.m_image = Make ("m_image", ui);
		helper.m_go_small_btn = Make ("m_go_small_btn", ui);
		helper.m_go_big_btn = Make ("m_go_big_btn", ui);
		foreach (string target in args.Skip (3)) {
			GameObject page = Make (target);
			page.AddComponent<ImageTargetBehaviour> ();
			page.AddComponent<DefaultsTrackableEventHandler> ();
			Make (target + "Content", page);
			events.allImageTarget.Add (page.transform);
		}
		GameObject cylinder = Make ("cylinder");
		cylinder.AddComponent<CylinderTargetBehaviour> ();
		cylinder.AddComponent<DefaultTrackableEventHandler> ();
		GameObject can = Make ("cylinderContent", cylinder);
		can.AddComponent<Renderer> ();
		can.AddComponent<Collider> ();
		TrackerManager.Instance.InitTracker<ObjectTracker> ();
		break;
	case "Loading":
		Make ("Loading").AddComponent<Loading> ();
		break;
	case "ShowModelOnLine":
		ShowModelOn viewer = Make ("showmodelparent").AddComponent<ShowModelOn> ();
		viewer.gameObject.AddComponent<MyRotate> ();
		viewer.m_plane = viewer.transform;
		viewer.m_camera = Make ("Camera").transform;
		viewer.menuIma = Make ("menuIma", null, false);
		viewer.shijiaoIma = Make ("shijiaoIma", null, false);
		viewer.playBtn = Make ("playBtn");
		viewer.bookNameText = Make ("bookNameText").AddComponent<Text> ();
		viewer.modleNameText = Make ("modleNameText").AddComponent<Text> ();
		break;
	}
};

// One frame loads BookScan, the next starts its scripts.
SceneManager.LoadScene ("BookScan");
Engine.Frame ();
Engine.Frame ();

for (string line; (line = Console.ReadLine ()) != null;) {
	string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0) continue;
	int frames = 1;
	// Fingers held from a pinch on the line before move on; otherwise they are lifted.
	TouchPhase pinch = Input.touchCount == 2 ? TouchPhase.Moved : TouchPhase.Began;
	Input.keyDown = KeyCode.None;
	Input.touches = new Touch[0];
	try {
		switch (w [0]) {
		case "found":
		case "lost":
			GameObject.Find (w [1]).GetComponent<TrackableBehaviour> ().SetStatus (w [0] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
			break;
		case "click":
			GameObject.Find (w [1]).SendMessage (w [2]);
			break;
		case "key":
			Input.keyDown = Enum.Parse<KeyCode> (w [1], true);
			break;
		case "drag":
			Input.touches = new [] { new Touch { phase = TouchPhase.Moved, deltaPosition = Point (1) } };
			break;
		case "pinch":
			Input.touches = new [] { new Touch { phase = pinch, position = Point (1) }, new Touch { phase = pinch, position = Point (3) } };
			break;
		case "pause":
		case "resume":
			VuforiaARController.Instance.ReportPaused (w [0] == "pause");
			break;
		case "frames":
			frames = int.Parse (w [1]);
			break;
		case "show":
			foreach (GameObject root in Engine.scene.Where (g => g.transform.parent == null)) Show (root.transform, "");
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	} catch (Exception e) {
		Console.WriteLine (e.Message);
	}
	for (int i = 0; i < frames; i++) Engine.Frame ();

	Vector2 Point (int at) => new Vector2 (float.Parse (w [at]), float.Parse (w [at + 1]));
}

GameObject Make (string name, GameObject parent = null, bool active = true) {
	GameObject made = new GameObject (name);
	if (parent) made.transform.SetParent (parent.transform);
	made.SetActive (active);
	return made;
}

void Show (Transform t, string indent) {
	GameObject g = t.gameObject;
	string line = indent + g.name + (g.activeSelf ? " active " : " inactive ") + t.localPosition + " " + t.localRotation + " " + t.localScale;
	if (g.GetComponent<Text> ()) line += " text: " + g.GetComponent<Text> ().text;
	if (g.GetComponent<Animator> ()) line += g.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.run") ? " animator: run" : " animator: idle";
	foreach (Behaviour part in new Behaviour[] { g.GetComponent<Renderer> (), g.GetComponent<Collider> () }) {
		if (part) line += " " + part.GetType ().Name.ToLower () + ": " + (part.enabled ? "on" : "off");
	}
	Console.WriteLine (line);
	foreach (Transform child in t) Show (child, indent + "  ");
}

/// <summary>
/// Reports Vuforia started in its first Update, once the scene's scripts have started.
/// </summary>
class StartVuforia : MonoBehaviour {
	void Update () {
		VuforiaARController.Instance.ReportStarted ();
		enabled = false;
	}
}
