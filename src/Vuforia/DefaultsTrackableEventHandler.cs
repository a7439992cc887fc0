using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class DefaultsTrackableEventHandler : MonoBehaviour,
                                                ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES
        
        private TrackableBehaviour mTrackableBehaviour;
		/// <summary>
		/// Set on the first match and never cleared, so every later loss of the page shown switches
		/// to SCAN_AFEAR.
		/// </summary>
		private bool isFirstFound;
        #endregion // PRIVATE_MEMBER_VARIABLES


        #region UNTIY_MONOBEHAVIOUR_METHODS
        
        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }

			// The page's content, for VRIntegrationHelpe.HideAllModel.
			foreach (Transform item in transform) {
				Global.allImageTarget.Add (item.gameObject);
			}

			// Children start hidden until the target is found.
			OnTrackingLost();
        }

        #endregion // UNTIY_MONOBEHAVIOUR_METHODS
        
        
        #region PUBLIC_METHODS

        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
		{
			Debug.Log ("ChooseManager.choose_instance.pathURL:" + ChooseManager.choose_instance.pathURL);
			if (newStatus == TrackableBehaviour.Status.DETECTED ||
				newStatus == TrackableBehaviour.Status.TRACKED ||
				newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED) {
				// Only targets whose name contains currentBook react; others are ignored.
				if (mTrackableBehaviour.TrackableName.Contains(ChooseManager.choose_instance.currentBook)) {
					Debug.Log("mTrackableBehaviour.TrackableName:" + mTrackableBehaviour.TrackableName);
					isFirstFound = true;
					// Repeated found events for the same target are ignored until lastTrackName is
					// cleared, on loss or on return.
					if (Global.lastTrackName == mTrackableBehaviour.TrackableName) {
                        return;
                    }

                    // Other targets' content is hidden first, so only one page shows at a time.
                    VRIntegrationHelpe.vr_instance.HideAllModel ();
                    Global.lastTrackName = mTrackableBehaviour.TrackableName;
                
					OnTrackingFound();
				}
			} else {
                // On loss the content is hidden. After an earlier find, the loss of the page shown
                // keeps its name as currentModleName for the large-model view; other pages' losses
                // leave the page shown alone.
                if (mTrackableBehaviour.TrackableName.Contains(ChooseManager.choose_instance.currentBook)) {
					OnTrackingLost ();
					if (isFirstFound && ChooseManager.choose_instance.currentModleName == mTrackableBehaviour.TrackableName) {
						VRIntegrationHelpe.vr_instance.m_state = VRIntegrationHelpe.MState.SCAN_AFEAR;
						Global.lastTrackName = string.Empty;
						ChooseManager.choose_instance.currentModleName = mTrackableBehaviour.TrackableName;
						isFirstFound = true;
					}
				}

			}
        }
        #endregion // PUBLIC_METHODS
        
        #region PRIVATE_METHODS
        
        public virtual void OnTrackingFound()
        {
			// SCAN_MID shows the small button on the next Update.
			VRIntegrationHelpe.vr_instance.m_state = VRIntegrationHelpe.MState.SCAN_MID;

			ChooseManager.choose_instance.currentModleName = mTrackableBehaviour.TrackableName;

			foreach (Transform item in transform) {
				item.gameObject.SetActive (true);
			}
			// A name containing "Video" routes ClickGo to video playback; any other name goes to
			// the model scene.
			if (mTrackableBehaviour.TrackableName.Contains("Video")) {
				Debug.Log (">>>>>>>>>>>>>>>>mTrackableBehaviour.TrackableName:" + mTrackableBehaviour.TrackableName);
				Global.isVideo = true;
			} else {
				Global.isVideo = false;
			}

        }


        public virtual void OnTrackingLost()
        {
			// Only direct children are toggled.
			foreach (Transform item in transform) {
				item.gameObject.SetActive (false);
			}
        }
        public void ChangeScene(string sceneName)
        {
            // Stop trackers for new scene
            if (TrackerManager.Instance.GetTracker<TextTracker>() != null)
            {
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

        
        #endregion // PRIVATE_METHODS
    }
}
