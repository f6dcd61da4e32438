/*
 * Turns Vuforia tracking status changes on an image target into plain found and lost events that
 * field scripts subscribe to. Start registers this handler with the TrackableBehaviour on the same
 * object. It also hides every child renderer and collider, inactive ones included. Nothing here
 * turns them back on, so showing content is left to the subscribers.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class CustomTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        public delegate void EventHandler(GameObject go);

        public event EventHandler OnTrackingFound;
        public event EventHandler OnTrackingLost;

        private TrackableBehaviour mTrackableBehaviour;
        private void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Without a TrackableBehaviour, no status changes arrive and neither event ever fires.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }

            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }

            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }
        }

        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // DETECTED, TRACKED and EXTENDED_TRACKED count as found. Every other status raises
            // OnTrackingLost, even when no found event came before it.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                if (OnTrackingFound != null)
                {
                    // Sends the image target's GameObject to each subscriber.
                    OnTrackingFound(this.gameObject);
                }
            }
            else
            {
                if (OnTrackingLost != null)
                {
                    OnTrackingLost(this.gameObject);
                }
            }
        }
    }
}
