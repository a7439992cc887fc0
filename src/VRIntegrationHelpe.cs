/*
 * Drives the scan screen's three-stage UI. Every frame, Update shows the one object matching
 * m_state and hides the other two, and Escape acts as the return button.
 * DefaultsTrackableEventHandler also writes m_state through vr_instance as pages are found and
 * lost. From SCAN_AFEAR, return goes back to SCAN_BEFORE; from the other states it hands control
 * to ChooseManager. ClickGo either opens video through ChooseManager or loads the Loading scene
 * bound for ShowModelOnLine.
 */
using UnityEngine;
using Vuforia;
using System.Collections.Generic;

/// <summary>
/// Picks the visible scan UI from m_state; other scripts reach it through vr_instance.
/// </summary>
public class VRIntegrationHelpe : MonoBehaviour {

	Animator m_animator;
	public GameObject returnBtn;

	//view obj
	public GameObject m_image;
	public GameObject m_go_small_btn;
	public GameObject m_go_big_btn;



	/// <summary>
	/// Filled in Start with the three view objects. SetActiveObj compares against this list only.
	/// </summary>
	List<GameObject> m_list = new List<GameObject>();

	public static VRIntegrationHelpe vr_instance;

	public bool isReturn;//是否点击返回按钮

	public enum MState
	{
        SCAN_BEFORE,//第一次图片有关信息（视频，小3D动画和扫描）
		SCAN_MID,//出来的信息(视频，小3D动画, 大3d动画， 音乐)
        SCAN_AFEAR//第一次出来信息之后的信息（大3D动画）
	};

	public MState m_state;

	void Start () {
		// vr_instance is only set here, so other scripts can use it only after this Start has run.
		vr_instance = this;
		m_list.Add (m_image);
		m_list.Add (m_go_small_btn);
		m_list.Add (m_go_big_btn);

		m_state = MState.SCAN_BEFORE;
	}

	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
			ClickReturn ();
		}
		
		// Polled every frame, so a change to m_state from anywhere shows on the next frame.
		switch (m_state) {
		case MState.SCAN_BEFORE:
			SetActiveObj (m_image);
			break;
		case MState.SCAN_MID:
			SetActiveObj (m_go_small_btn);
			break;
		case MState.SCAN_AFEAR:
			SetActiveObj (m_go_big_btn);
			break;
		default:
			break;
		}
	}

	public void HideAllModel()
	{
		foreach (GameObject content in Global.allImageTarget) {
			// Skips entries whose objects have been destroyed, which compare equal to null in
			// Unity.
			if (content != null) {
				content.SetActive (false);
			}
		}
	}

	public void ClickReturn(){
        ChooseManager.choose_instance.PlayMusic();
		switch (m_state) {
		case MState.SCAN_BEFORE:
			TaskOnClick ();
			break;
		case MState.SCAN_MID:
			TaskOnClick ();
			break;
		case MState.SCAN_AFEAR:
                // Clearing lastTrackName lets the same page count as newly found again.
                Global.lastTrackName = string.Empty;
                m_state = MState.SCAN_BEFORE;
			break;
		default:
			break;
		}
	}


	public void ClickGo(){
		ChooseManager.choose_instance.PlayMusic ();
		Debug.LogError(Global.isVideo);
		// Global.isVideo comes from the last OnTrackingFound. It is cleared after one use even
		// when the video directory is missing.
		if (Global.isVideo) {
			if (System.IO.Directory.Exists (ChooseManager.choose_instance.tempPathURL)) {
					ChooseManager.choose_instance.GetVideoJson ();
				ChooseManager.choose_instance.HangUpUnity2 ();
				Global.lastTrackName = string.Empty;
			}
			Global.isVideo = false;
		} else {
			// LoadScene takes effect on a later frame, so the scene name set on the next line is
			// in place before Loading starts.
			ChangeScene ("Loading");
			Global.currentSceneName = "ShowModelOnLine";
        }
    }

    public void TaskOnClick()
    {
        ChooseManager.choose_instance.HangUpUnity();
    }

	//change scene start
	public void ChangeScene(string sceneName)
	{
		// Stop trackers for new scene
		if (TrackerManager.Instance.GetTracker<TextTracker>() != null)
		{
			// Both trackers are stopped before the scene changes.
			TextTracker textTracker = TrackerManager.Instance.GetTracker<TextTracker>();
			textTracker.Stop();
		}
		
		if (TrackerManager.Instance.GetTracker<ObjectTracker>() != null)
		{
			ObjectTracker objTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
			objTracker.Stop();		
		}

		UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
	}


	public void SetActiveObj(GameObject m_obj)
	{
		// Passing an object that is not in m_list hides all three.
		for (int i = 0; i < m_list.Count; i++) {
			if (m_list [i] == m_obj) {
				m_list [i].SetActive (true);
			} else {
				m_list [i].SetActive (false);
			}
		}
	}


}
