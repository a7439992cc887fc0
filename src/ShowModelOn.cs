using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// Viewer for the chosen asset-bundle model. InitModel restores the pose of m_plane captured in
/// Start, and Update keeps the play button matched to the animator.
/// </summary>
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

	MyRotate initScript;

	public Text bookNameText;
	public Text modleNameText;

	void Start(){

		initScript = GetComponent<MyRotate> ();
		// The coroutine resumes only after the file load yields, so the animator check below still
		// sees null; Update corrects the play button once the model loads.
		StartCoroutine(LoadGameObject(ChooseManager.choose_instance.pathURL));

		// InitModel applies these values to this object's transform.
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
			
		// Only layer 0 is checked. isPlay is consumed only in idle, so a click during run waits
		// until the state returns to idle.
		AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo (0);
		if (info.IsName ("Base Layer.idle")) {
			if (isPlay) {
				animator.SetBool ("isrun", true);
				isPlay = false;
			}
		} else if (info.IsName ("Base Layer.run")) {
			// normalizedTime above 1 means one full pass of run has finished; clearing isrun lets
			// it return to idle.
			if (info.normalizedTime > 1.0f) {
				animator.SetBool ("isrun", false);
			}
		}
	}

	//播放动画
	public void ClickPlayAni(){
		ChooseManager.choose_instance.PlayMusic ();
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
		// MyRotate's stored values are cleared along with the transform, so the reset covers both.
		initScript.oldPosition1 = new Vector2 (0, 0);
		initScript.oldPosition2 = new Vector2 (0, 0);
		transform.position = initModelVec;
		transform.rotation = initRotation;
		transform.localScale = initScale;
		initScript.x = 0;
		initScript.y = 0;
		shijiaoIma.SetActive (false);
		m_time = 0;
	}

	public void LScene(){
		ChooseManager.choose_instance.PlayMusic ();
		// Set before loading so the target scene is in place when Loading starts.
		Global.currentSceneName = "BookScan";
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}


	IEnumerator LoadGameObject(string path){
		WWW www = new WWW ("file://" + path);
		yield return www;
		AssetBundle bundle = www.assetBundle;
		Object[] modle = bundle.LoadAllAssets ();
		for (int i = 0; i < modle.Length; i++) {
			Debug.Log (modle[i].GetType().ToString());
			// Only a GameObject whose name equals currentModleName is instantiated; every other
			// asset is skipped.
			if (modle [i].GetType ().ToString () == "UnityEngine.GameObject" && modle[i].name ==ChooseManager.choose_instance.currentModleName) {
				GameObject s = Instantiate(modle[i]) as GameObject;
				s.name = modle[i].name;
				string fullname = "showmodelparent";
				// Without showmodelparent the clone stays at the scene root, unscaled, and
				// animator stays null.
				if (GameObject.Find (fullname) != null) {
					Debug.Log ("jinlaile");
					s.transform.SetParent (GameObject.Find (fullname).transform);
					s.transform.localPosition = new Vector3 (0, 0, 0);
					Vector3 vv = s.transform.localScale;
					// Tenfold scale, e.g. a local scale of 0.5 becomes 5.
					s.transform.localScale = new Vector3 (vv.x * 10, vv.y * 10, vv.z * 10);
					animator = s.gameObject.GetComponent<Animator> ();
				}
			}
		}
		// Unload(false) releases the bundle but keeps the instantiated objects.
		bundle.Unload(false);
		www.Dispose ();
	}
}
