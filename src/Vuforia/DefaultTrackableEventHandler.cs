/*
 * Responds to Vuforia tracking changes for one target: when it is found, every renderer and
 * collider beneath it is switched on, and when it is lost they are switched off. Each change is
 * also pushed to the S03_ScanManager on the "Scene_Manager" object as a count and a captured flag,
 * and a found target is recorded there as current_captured.
 */
using UnityEngine;

namespace Vuforia
{
    public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES

        private TrackableBehaviour mTrackableBehaviour;
        /// <summary>
        /// Copied into num_captured on the manager: 1 while found, 0 while lost.
        /// </summary>
        private int num_scan;
        private GameObject Scene_manager;
        private bool captured;
        S03_ScanManager main_script;


        #endregion // PRIVATE_MEMBER_VARIABLES

        #region UNTIY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            Scene_manager = GameObject.Find("Scene_Manager");
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();

            // With no TrackableBehaviour on this object nothing is registered, and the
            // state-change handler never runs.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }

            // The manager starts with a count of 1 but not captured, until the first status
            // change.
            num_scan = 1;
            Scene_manager.GetComponent<S03_ScanManager>().num_captured = num_scan;

            captured = false;
            Scene_manager.GetComponent<S03_ScanManager>()._captured = captured;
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
            // DETECTED, TRACKED and EXTENDED_TRACKED count as found; every other status takes the
            // lost path.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
                // A target counts once while found, however many found statuses arrive.
                num_scan = 1;

                captured = true;
            }
            else
            {
                OnTrackingLost();
                num_scan = 0;

                captured = false;
                
            }
            // Both values are written on every status change, found or lost.
            if (Scene_manager != null)
            {
                Scene_manager.GetComponent<S03_ScanManager>().num_captured = num_scan;
                Scene_manager.GetComponent<S03_ScanManager>()._captured = captured;

            }
        }

        #endregion // PUBLIC_METHODS


        #region PRIVATE_METHODS


        private void OnTrackingFound()
        {
            // Passing true also collects components on inactive children, so those are switched as
            // well.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);


            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }

            // Enable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }
            


            // Records the trackable's own object as the latest found target; losing tracking does
            // not clear it.
            Scene_manager.GetComponent<S03_ScanManager>().current_captured = this.mTrackableBehaviour.gameObject;



        }


        private void OnTrackingLost()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);


            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }

            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }

        }

        #endregion // PRIVATE_METHODS
    }
}
