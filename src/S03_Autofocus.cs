/*
 * Registers two Vuforia callbacks at Start so the camera uses continuous autofocus once Vuforia
 * starts and again after each resume.
 */
using UnityEngine;
using Vuforia;

public class S03_Autofocus : MonoBehaviour {
	
	void Start () {
		
		VuforiaBehaviour.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);

		VuforiaBehaviour.Instance.RegisterOnPauseCallback(OnPaused);
	
	}
	
	void OnVuforiaStarted()
	{
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);

	}
	
	void OnPaused(bool paused)
	{
		// A pause (paused true) leaves the focus mode alone.
		if (!paused) // resumed
		{
			CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);

		}
	}
}
