/*
 * Shows one model loaded from a local AssetBundle in a viewer scene. Start launches the loading
 * coroutine with ChooseManager's pathURL and saves the plane's start position, rotation and scale
 * for InitModel. The coroutine instantiates the asset named currentModleName under
 * "showmodelparent" and keeps its Animator. Update then shows the play button only while that
 * Animator exists and steps the idle/run cycle. Each button handler plays ChooseManager's sound
 * first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ShowModelOn : MonoBehaviour {

	public GameObject menuIma;
	public Transform m_camera;
	public Transform m_plane;
	public GameObject shijiaoIma;

	private Vector3 initModelVec;
	private Vector3 initCameraVec;
	private Quaternion initRotation;
	private float clickViveTime;
	private Vector3 initScale;

	private Animator animator;
	public GameObject playBtn;
	public bool isPlay;

	float m_time;

	MyRotate rotateScript;

	public Text bookNameText;
	public Text modleNameText;

	void Start(){

		rotateScript = GetComponent<MyRotate> ();
		// The coroutine runs only up to its first yield here, so animator is still null below and
		// playBtn starts hidden until Update sees the loaded model.
		StartCoroutine(LoadGameObject(ChooseManager.choose_instance.pathURL));

		initModelVec = m_plane.position;
		initCameraVec = m_camera.position;
		Debug.Log (initModelVec);
		initRotation = m_plane.transform.rotation;
		Debug.Log (initRotation);
		initScale = m_plane.transform.localScale;

		if (animator != null) {
			playBtn.SetActive (true);
		} else {
			playBtn.SetActive (false);
		}

		if (!string.IsNullOrEmpty (ChooseManager.choose_instance.currentModleName)) {
			ChooseManager.choose_instance.GetBookNameMes (bookNameText, modleNameText);
		}
	}

	void Update(){

		BofangAnimator ();
	}

	public void BofangAnimator(){
		if (animator == null) {
			playBtn.SetActive (false);
			return;
		} else {
			playBtn.SetActive (true);
		}
			
		// This reads the state on layer 0. A click in idle sets isrun and consumes isPlay, so one
		// click gives one run. Once run's normalizedTime passes 1.0, meaning one full play of the
		// clip, isrun is cleared.
		AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo (0);
		if (info.IsName ("Base Layer.idle")) {
			if (isPlay) {
				animator.SetBool ("isrun", true);
				isPlay = false;
			}
		} else if (info.IsName ("Base Layer.run")) {
			if (info.normalizedTime > 1.0f) {
				animator.SetBool ("isrun", false);
			}
		}
	}

	//播放动画
	public void ClickPlayAni(){
		ChooseManager.choose_instance.PlayMusic ();
		// isPlay is consumed only while in idle, so a click during a run stays pending and starts
		// the next run.
		isPlay = true;
	}

	//留言
	public void ClickNote(){
		ChooseManager.choose_instance.PlayMusic ();
		ChooseManager.choose_instance.HangUpUnityAndSave ();
	}

	//视角
	public void ClickView(){
		ChooseManager.choose_instance.PlayMusic ();
		if (shijiaoIma.activeInHierarchy) {
			shijiaoIma.SetActive (false);
		} else {
			shijiaoIma.SetActive (true);
		}
	}

	//点击菜单
	public void ClickMenuBtn(){
		ChooseManager.choose_instance.PlayMusic ();
		// Either way the menu toggles, the view panel ends up closed.
		if (menuIma.activeInHierarchy) {
			menuIma.SetActive (false);
			if (shijiaoIma.activeInHierarchy) {
				shijiaoIma.SetActive (false);
			}
		} else {
			menuIma.SetActive (true);
			if (shijiaoIma.activeInHierarchy) {
				shijiaoIma.SetActive (false);
			}
		}
	}


	//复原
	public void InitModel(){
		ChooseManager.choose_instance.PlayMusic ();
		// Zeroes MyRotate's stored positions and x, y alongside the transform reset.
		rotateScript.oldPosition1 = new Vector2 (0, 0);
		rotateScript.oldPosition2 = new Vector2 (0, 0);
		transform.position = initModelVec;
		transform.rotation = initRotation;
		transform.localScale = initScale;
		rotateScript.x = 0;
		rotateScript.y = 0;
		shijiaoIma.SetActive (false);
		m_time = 0;
	}

	public void LScene(){
		ChooseManager.choose_instance.PlayMusic ();
		// The target name is stored in Global before the Loading scene is loaded.
		Global.currentSceneName = "BookScan";
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}


	IEnumerator LoadGameObject(string path){
		WWW www = new WWW ("file://" + path);
		yield return www;
		AssetBundle bundle = www.assetBundle;
		Object[] assets = bundle.LoadAllAssets ();
		for (int i = 0; i < assets.Length; i++) {
			Debug.Log (assets[i].GetType().ToString());
			// Both the type name and the exact name must match. If several assets match, each is
			// instantiated and animator keeps the last one's.
			if (assets [i].GetType ().ToString () == "UnityEngine.GameObject" && assets[i].name ==ChooseManager.choose_instance.currentModleName) {
				GameObject model = Instantiate(assets[i]) as GameObject;
				model.name = assets[i].name;
				string parentName = "showmodelparent";
				// Without that parent the model stays at the root unscaled, and animator stays
				// null, so the play button stays hidden.
				if (GameObject.Find (parentName) != null) {
					Debug.Log ("jinlaile");
					model.transform.SetParent (GameObject.Find (parentName).transform);
					model.transform.localPosition = new Vector3 (0, 0, 0);
					Vector3 scale = model.transform.localScale;
					// Each axis is multiplied by ten: a scale of 0.1 becomes 1.
					model.transform.localScale = new Vector3 (scale.x * 10, scale.y * 10, scale.z * 10);
					animator = model.GetComponent<Animator> ();
				}
			}
		}
		// Unload(false) frees the bundle but leaves the instantiated model in place.
		bundle.Unload(false);
		www.Dispose ();
	}
}
