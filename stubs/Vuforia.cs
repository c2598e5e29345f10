// Stand-in for Vuforia: only the members the scripts, the example and the tests call.
// The host plays the camera (TargetFinder.Report) and the cloud service (CloudRecoBehaviour.Deliver).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public interface ICloudRecoEventHandler
    {
        void OnInitialized();
        void OnInitError(TargetFinder.InitState initError);
        void OnUpdateError(TargetFinder.UpdateState updateError);
        void OnStateChanged(bool scanning);
        void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Vuforia's Status also has UNKNOWN and UNDEFINED, which this stub lacks.
        /// </summary>
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        internal bool tracked;
        Status status;
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
        {
            handlers.Add(trackableEventHandler);
        }

        internal void Report(Status newStatus)
        {
            var previous = status;
            status = newStatus;
            foreach (var handler in handlers)
            {
                handler.OnTrackableStateChanged(previous, newStatus);
            }
        }
    }

    public class ImageTargetAbstractBehaviour : TrackableBehaviour
    {
    }

    public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
    {
    }

    public class TargetFinder
    {
        public enum InitState
        {
        }

        public enum UpdateState
        {
        }

        public struct TargetSearchResult
        {
            public string MetaData;
        }

        public ImageTargetAbstractBehaviour EnableTracking(TargetSearchResult result, GameObject gameObject)
        {
            var target = gameObject.GetComponent<ImageTargetAbstractBehaviour>();
            target.tracked = true;
            return target;
        }

        public void ClearTrackables(bool destroyGameObjects)
        {
            foreach (var target in Tracked())
            {
                target.tracked = false;
                if (destroyGameObjects)
                {
                    Object.Destroy(target.gameObject);
                }
            }
        }

        // The camera reports a status for the targets being tracked.
        public void Report(TrackableBehaviour.Status status)
        {
            foreach (var target in Tracked())
            {
                target.Report(status);
            }
        }

        static IEnumerable<TrackableBehaviour> Tracked()
        {
            return Object.FindObjectsOfType<TrackableBehaviour>().Where(t => t.tracked);
        }
    }

    public class ObjectTracker
    {
        public TargetFinder TargetFinder { get; } = new TargetFinder();
    }

    public class TrackerManager
    {
        public static TrackerManager Instance { get; } = new TrackerManager();
        readonly ObjectTracker objectTracker = new ObjectTracker();

        public T GetTracker<T>() where T : ObjectTracker
        {
            return (T)objectTracker;
        }
    }

    public class CloudRecoBehaviour : MonoBehaviour
    {
        readonly List<ICloudRecoEventHandler> handlers = new List<ICloudRecoEventHandler>();
        bool running, scanning;

        public bool CloudRecoEnabled
        {
            get { return scanning; }
            set
            {
                scanning = value;
                handlers.ForEach(h => h.OnStateChanged(value));
            }
        }

        public void RegisterEventHandler(ICloudRecoEventHandler eventHandler)
        {
            handlers.Add(eventHandler);
        }

        // Starts on its first frame, after the scripts beside it have registered in Start.
        void Update()
        {
            if (!running)
            {
                running = true;
                handlers.ForEach(h => h.OnInitialized());
                CloudRecoEnabled = true;
            }
        }

        // The cloud service's answer: a recognised target with its metadata.
        public void Deliver(TargetFinder.TargetSearchResult result)
        {
            handlers.ForEach(h => h.OnNewSearchResult(result));
        }
    }
}
