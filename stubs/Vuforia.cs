// Stand-in for the AR SDK (namespace Vuforia). There is no camera or image recognition here: the
// host puts a frame before the camera and says which image targets the camera sees; trackers,
// the camera device and the renderer's video background keep their state in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    /// <summary>
    /// A target the camera may see. While the object tracker runs, a change of what the host
    /// says the camera sees reaches the registered handlers; while it is stopped, nothing is
    /// tracked and nothing is heard.
    /// </summary>
    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        private Status status;
        internal bool seen;

        public string TrackableName => name;

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler) => handlers.Add(trackableEventHandler);

        internal void Track(bool trackerActive)
        {
            var previous = status;
            status = seen && trackerActive ? Status.TRACKED : Status.NOT_FOUND;
            if (status == previous || !trackerActive) return;
            foreach (var handler in handlers.ToArray()) Engine.Run(() => handler.OnTrackableStateChanged(previous, status));
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour
    {
    }

    public abstract class WordAbstractBehaviour : TrackableBehaviour
    {
    }

    public class WireframeBehaviour : MonoBehaviour
    {
    }

    public class DataSet
    {
    }

    public class Tracker
    {
        public bool IsActive { get; private set; }

        public bool Start() => IsActive = true;
        public void Stop() => IsActive = false;
    }

    public class ObjectTracker : Tracker
    {
    }

    public class TrackerManager
    {
        private readonly ObjectTracker objectTracker = new ObjectTracker();

        public static TrackerManager Instance { get; } = new TrackerManager();

        public T GetTracker<T>() where T : Tracker => objectTracker as T;
    }

    /// <summary>
    /// A camera frame; Pixels are RGB888 rows from the top.
    /// </summary>
    public class Image
    {
        public enum PIXEL_FORMAT
        {
            RGB888
        }

        public byte[] Pixels { get; set; }
        public int BufferWidth { get; set; }
        public int BufferHeight { get; set; }
    }

    public class CameraDevice
    {
        public enum FocusMode
        {
            FOCUS_MODE_NORMAL,
            FOCUS_MODE_CONTINUOUSAUTO
        }

        public enum CameraDirection
        {
            CAMERA_DEFAULT,
            CAMERA_BACK,
            CAMERA_FRONT
        }

        private readonly HashSet<Image.PIXEL_FORMAT> formats = new HashSet<Image.PIXEL_FORMAT>();
        internal CameraDirection direction;
        internal FocusMode focusMode;
        internal bool initialized, started, flash;

        /// <summary>
        /// The frame the host has put before the camera, or null.
        /// </summary>
        internal Image frame;

        public static CameraDevice Instance { get; } = new CameraDevice();

        public bool Init(CameraDirection cameraDirection)
        {
            direction = cameraDirection;
            return initialized = true;
        }

        public bool Deinit() => initialized = started = false;
        public bool Start() => started = initialized;
        public bool Stop() => started = false;

        public bool SetFocusMode(FocusMode mode)
        {
            focusMode = mode;
            return true;
        }

        public bool SetFlashTorchMode(bool on) => flash = on;

        public bool SetFrameFormat(Image.PIXEL_FORMAT format, bool enabled) => enabled ? formats.Add(format) || true : formats.Remove(format) || true;

        /// <summary>
        /// A fresh copy of the running camera's frame, or null when that format was not enabled.
        /// </summary>
        public Image GetCameraImage(Image.PIXEL_FORMAT format)
        {
            if (!started || frame == null || !formats.Contains(format)) return null;
            return new Image { Pixels = (byte[])frame.Pixels.Clone(), BufferWidth = frame.BufferWidth, BufferHeight = frame.BufferHeight };
        }
    }

    public class VuforiaRenderer
    {
        public enum VideoBackgroundReflection
        {
            DEFAULT,
            ON,
            OFF
        }

        public struct VideoBGCfgData
        {
            public VideoBackgroundReflection reflection;
        }

        private VideoBGCfgData config;

        public static VuforiaRenderer Instance { get; } = new VuforiaRenderer();

        public VideoBGCfgData GetVideoBackgroundConfig() => config;
        public void SetVideoBackgroundConfig(VideoBGCfgData config) => this.config = config;
    }

    /// <summary>
    /// Belongs to the scene's VuforiaBehaviour: a new one comes with the next.
    /// </summary>
    public class VuforiaARController
    {
        private static VuforiaARController instance;
        internal bool started;
        internal Action onStarted, onTrackablesUpdated;

        public static VuforiaARController Instance => instance ??= new VuforiaARController();

        /// <summary>
        /// Called at once when the AR camera has already started.
        /// </summary>
        public void RegisterVuforiaStartedCallback(Action callback)
        {
            if (started) callback();
            else onStarted += callback;
        }

        public void RegisterTrackablesUpdatedCallback(Action callback) => onTrackablesUpdated += callback;

        internal static void Reset() => instance = null;
    }

    /// <summary>
    /// Sits on the AR camera: starts the camera, then tracks the targets every frame.
    /// </summary>
    public class VuforiaBehaviour : MonoBehaviour
    {
        private void Start()
        {
            CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
            CameraDevice.Instance.Start();
            var controller = VuforiaARController.Instance;
            controller.started = true;
            controller.onStarted?.Invoke();
        }

        private void Update()
        {
            var active = TrackerManager.Instance.GetTracker<ObjectTracker>().IsActive;
            foreach (var target in FindObjectsOfType<TrackableBehaviour>()) target.Track(active);
            VuforiaARController.Instance.onTrackablesUpdated?.Invoke();
        }

        private void OnDestroy()
        {
            CameraDevice.Instance.Deinit();
            VuforiaARController.Reset();
        }
    }
}
