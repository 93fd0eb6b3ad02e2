// Stand-in for the Vuforia Engine SDK: cloud recognition and image-target tracking. There is no camera
// or recognition service here; the host says what the camera sees through two stand-in-only hooks:
// CloudRecoBehaviour.HostAnswer (the cloud's answer for the image in front of the camera) and
// TrackableBehaviour.HostSetStatus (an image target found or lost). The licence key is only held.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public class VuforiaBehaviour : MonoBehaviour
    {
        public static VuforiaBehaviour Instance { get { return FindObjectOfType<VuforiaBehaviour>(); } }
    }

    public class VuforiaConfiguration : Object
    {
        public static VuforiaConfiguration Instance { get { return Resources.Load<VuforiaConfiguration>("VuforiaConfiguration"); } }

        public GenericVuforiaConfiguration Vuforia { get; } = new GenericVuforiaConfiguration();

        public class GenericVuforiaConfiguration
        {
            public string LicenseKey { get; set; }
        }
    }

    public class TargetFinder
    {
        public class TargetSearchResult
        {
            public string TargetName;
            public string MetaData;
        }
    }

    public interface IObjectRecoEventHandler
    {
        void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult);
    }

    public class CloudRecoBehaviour : MonoBehaviour
    {
        readonly List<IObjectRecoEventHandler> handlers = new List<IObjectRecoEventHandler>();
        public string AccessKey;
        public string SecretKey;
        public bool CloudRecoEnabled { get; set; } = true;

        public void RegisterEventHandler(IObjectRecoEventHandler eventHandler) { handlers.Add(eventHandler); }

        /// <summary>Stand-in only: the cloud recognised the image in front of the camera. Delivered to
        /// the registered handlers only while scanning is on.</summary>
        public void HostAnswer(string targetName, string metaData)
        {
            if (!CloudRecoEnabled || !isActiveAndEnabled) return;
            TargetFinder.TargetSearchResult result = new TargetFinder.TargetSearchResult { TargetName = targetName, MetaData = metaData };
            foreach (IObjectRecoEventHandler handler in handlers.ToArray()) handler.OnNewSearchResult(result);
        }
    }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        public Status CurrentStatus { get; private set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler) { handlers.Add(trackableEventHandler); }

        /// <summary>Stand-in only: the image target is found or lost.</summary>
        public void HostSetStatus(Status newStatus)
        {
            Status previous = CurrentStatus;
            CurrentStatus = newStatus;
            foreach (ITrackableEventHandler handler in handlers.ToArray()) handler.OnTrackableStateChanged(previous, newStatus);
        }
    }
}
