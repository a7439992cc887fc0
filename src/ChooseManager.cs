using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// The chosen book, kept across scenes; hands over to the phone app through its activity.
/// </summary>
public class ChooseManager : MonoBehaviour {

	public static ChooseManager choose_instance;

	public string currentBook;//页的识别图名字包含书名
	public string currentModleName;
	public string pathURL;//书的AssetBundle文件
	public string tempPathURL;//书的视频文件夹

	string videoJson;

	void Awake () {
		choose_instance = this;
		DontDestroyOnLoad (gameObject);
	}

	//按钮声音
	public void PlayMusic () {
		GetComponent<AudioSource> ().Play ();
	}

	public void GetBookNameMes (Text bookNameText, Text modleNameText) {
		bookNameText.text = currentBook;
		modleNameText.text = currentModleName;
	}

	//回到手机应用
	public void HangUpUnity () {
		CallActivity ("HangUpUnity");
	}

	//留言
	public void HangUpUnityAndSave () {
		CallActivity ("HangUpUnityAndSave", currentBook, currentModleName);
	}

	//播放视频
	public void HangUpUnity2 () {
		CallActivity ("HangUpUnity2", videoJson);
	}

	/// <summary>
	/// The book, the model and the video in tempPathURL whose name without extension is the model's.
	/// </summary>
	public void GetVideoJson () {
		VideoMes mes = new VideoMes ();
		mes.bookName = currentBook;
		mes.modleName = currentModleName;
		foreach (string file in Directory.GetFiles (tempPathURL)) {
			if (Path.GetFileNameWithoutExtension (file) == currentModleName) {
				mes.videoPath = file;
			}
		}
		videoJson = JsonUtility.ToJson (mes);
	}

	void CallActivity (string methodName, params object[] args) {
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call (methodName, args);
	}

	[System.Serializable]
	class VideoMes {
		public string bookName;
		public string modleName;
		public string videoPath;
	}
}
