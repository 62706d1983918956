// Stand-in for the Vuforia AR engine and its camera, a device: the player tells it what the camera
// sees, and it reports that to the scripts as the real one does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
	public class VuforiaBehaviour : MonoBehaviour
	{
		public static VuforiaBehaviour Instance;
		readonly List<Action> startedCallbacks = new List<Action>();
		readonly List<Action<bool>> pauseCallbacks = new List<Action<bool>>();
		public bool started;

		void Awake() => Instance = this;

		public void RegisterVuforiaStartedCallback(Action callback) => startedCallbacks.Add(callback);
		public void RegisterOnPauseCallback(Action<bool> callback) => pauseCallbacks.Add(callback);

		/// <summary>The camera starts on the first frame, after every Start, and sees no card yet.</summary>
		void Update()
		{
			if (started) return;
			started = true;
			startedCallbacks.ForEach(c => c());
			foreach (TrackableBehaviour t in Engine.Components().OfType<TrackableBehaviour>())
				t.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
		}

		void OnApplicationPause(bool paused) => pauseCallbacks.ForEach(c => c(paused));
	}

	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }
		public static CameraDevice Instance { get; } = new CameraDevice();
		public FocusMode focusMode;

		public bool SetFocusMode(FocusMode mode)
		{
			focusMode = mode;
			Engine.Print("Focus mode " + mode);
			return true;
		}
	}

	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { UNKNOWN, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }
		public Status CurrentStatus = Status.UNKNOWN;
		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

		/// <summary>What the camera now sees of this target, told to every handler.</summary>
		public void SetStatus(Status status)
		{
			Status previous = CurrentStatus;
			CurrentStatus = status;
			foreach (ITrackableEventHandler h in handlers.ToArray())
				h.OnTrackableStateChanged(previous, status);
		}
	}

	public interface IVirtualButtonEventHandler
	{
		void OnButtonPressed(VirtualButtonAbstractBehaviour vb);
		void OnButtonReleased(VirtualButtonAbstractBehaviour vb);
	}

	public class VirtualButtonAbstractBehaviour : MonoBehaviour
	{
		public string VirtualButtonName;
		readonly List<IVirtualButtonEventHandler> handlers = new List<IVirtualButtonEventHandler>();

		public void RegisterEventHandler(IVirtualButtonEventHandler handler) => handlers.Add(handler);

		/// <summary>A press or release reaches the handlers only while the button is enabled.</summary>
		public void Press(bool pressed)
		{
			if (!enabled) return;
			foreach (IVirtualButtonEventHandler h in handlers.ToArray())
			{
				if (pressed) h.OnButtonPressed(this);
				else h.OnButtonReleased(this);
			}
		}
	}

	public class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
	public class CloudRecoAbstractBehaviour : MonoBehaviour { }
	public class CylinderTargetAbstractBehaviour : MonoBehaviour { }
	public class DeviceTrackerAbstractBehaviour : MonoBehaviour { }
	public class DigitalEyewearAbstractBehaviour : MonoBehaviour { }
}
