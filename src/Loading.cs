using UnityEngine;

/// <summary>
/// Loads the scene that Global.currentSceneName names.
/// </summary>
public class Loading : MonoBehaviour {

	void Start () {
		UnityEngine.SceneManagement.SceneManager.LoadScene (Global.currentSceneName);
	}
}
