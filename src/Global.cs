using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State shared by the scenes.
/// </summary>
public static class Global {

	public static string currentSceneName;//Loading之后要进入的场景
	public static string lastTrackName = string.Empty;
	public static bool isVideo;
	/// <summary>
	/// The content of every page, hidden by VRIntegrationHelpe.HideAllModel.
	/// </summary>
	public static List<GameObject> allImageTarget = new List<GameObject>();
}
