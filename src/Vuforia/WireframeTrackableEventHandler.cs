/*
 * Shows or hides everything under a Vuforia trackable as its tracking status changes. Start
 * registers this component with the trackable, and after that each status callback turns on
 * renderers, colliders and WireframeBehaviour components for DETECTED or TRACKED and turns them
 * off for any other status.
 */
using UnityEngine;

namespace Vuforia
{
    public class WireframeTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        private TrackableBehaviour mTrackableBehaviour;

        private void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // With no TrackableBehaviour on this object nothing is registered, so the children
            // keep whatever state they start with.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        public void OnTrackableStateChanged(
            TrackableBehaviour.Status previousStatus,
            TrackableBehaviour.Status newStatus)
        {
            // Every status other than these two counts as lost.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }

        private void OnTrackingFound()
        {
            // Passing true includes inactive children, and the search also covers this object's
            // own components; the arrays are built again on every status change.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);

            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }

            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }

            foreach (WireframeBehaviour component in wireframeComponents)
            {
                component.enabled = true;
            }

            // mTrackableBehaviour is set in Start, which runs before any callback can arrive.
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }

        private void OnTrackingLost()
        {
            // Mirrors OnTrackingFound, with every component disabled instead of enabled.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);

            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }

            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }

            foreach (WireframeBehaviour component in wireframeComponents)
            {
                component.enabled = false;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }
    }
}
