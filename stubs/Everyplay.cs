// Stand-in for the Everyplay replay-recording SDK: it keeps the recording state (recording,
// paused, face-cam session, metadata) and logs each call; it records no video.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public delegate void ReadyForRecordingDelegate(bool enabled);

	public enum FaceCamPreviewOrigin { TopLeft, TopRight, BottomLeft, BottomRight }

	public static event ReadyForRecordingDelegate ReadyForRecording;

	static bool recording;
	static bool paused;
	static bool faceCamSession;
	static bool permissionGranted;
	static Dictionary<string, object> metadata = new Dictionary<string, object>();

	static void Log(string call)
	{
		Debug.Log("Everyplay." + call);
	}

	/// <summary>
	/// The support checks return a fixed true here, and GetUserInterfaceIdiom a fixed 0; the real
	/// SDK asks the device.
	/// </summary>
	public static bool IsSupported() { return true; }
	public static bool IsRecordingSupported() { return true; }
	public static bool FaceCamIsVideoRecordingSupported() { return true; }
	public static bool FaceCamIsRecordingPermissionGranted() { return permissionGranted; }
	public static int GetUserInterfaceIdiom() { return 0; }
	public static bool IsRecording() { return recording; }
	public static bool IsPaused() { return paused; }

	// The permission is granted at once, and the recorder reports that it is ready.
	public static void FaceCamRequestRecordingPermission()
	{
		Log("FaceCamRequestRecordingPermission");
		permissionGranted = true;
		ReadyForRecording?.Invoke(true);
	}

	public static void FaceCamStartSession() { Log("FaceCamStartSession"); faceCamSession = true; }
	public static void FaceCamStopSession() { Log("FaceCamStopSession"); faceCamSession = false; }
	public static void FaceCamSetPreviewOrigin(FaceCamPreviewOrigin origin) { Log("FaceCamSetPreviewOrigin(" + origin + ")"); }
	public static void FaceCamSetPreviewSideWidth(int width) { Log("FaceCamSetPreviewSideWidth(" + width + ")"); }
	public static void FaceCamSetPreviewPositionX(int x) { Log("FaceCamSetPreviewPositionX(" + x + ")"); }
	public static void FaceCamSetPreviewPositionY(int y) { Log("FaceCamSetPreviewPositionY(" + y + ")"); }

	public static void StartRecording()
	{
		Log("StartRecording" + (faceCamSession ? " with face cam" : ""));
		recording = true;
		paused = false;
		metadata.Clear();
	}

	public static void StopRecording()
	{
		Log("StopRecording");
		recording = paused = false;
	}

	public static void PauseRecording()
	{
		Log("PauseRecording");
		paused = recording;
	}

	public static void ResumeRecording()
	{
		Log("ResumeRecording");
		paused = false;
	}

	public static void SetMetadata(string key, object value)
	{
		Log("SetMetadata(" + key + ", " + value + ")");
		metadata[key] = value;
	}
}
