/*
 * Drives gameplay video capture through Everyplay in response to game notifications. Start
 * subscribes handlers for pause, resume, level start, menu return, result screen and stats
 * restart, then runs Initialize and sets recordEnabled. Every recording action first checks
 * CanRecord. For the EVERYPLAY type, CanRecord needs the readiness event to have reported true,
 * platform support and recordEnabled. The other named types make CanRecord false, so their
 * branches do nothing. Face camera use also depends on permission and faceCamEnabled, which
 * StopRecording clears.
 */
using System;
using UnityEngine;

public class ReplayManager : MonoBehaviour {

    /// <summary>
    /// Set false by Initialize, then set to whatever the ReadyForRecording event reports.
    /// </summary>
    [HideInInspector]
    public bool EveryplayInitialised;
    /// <summary>
    /// Numbering starts at 1, so a stored 0 matches no member and reaches the default branches
    /// where a switch has them.
    /// </summary>
    public enum TypeOfReplay { EVERYPLAY = 1, REPLAY_KIT, STEAM, NONE };
    /// <summary>
    /// Chooses the branch taken in every switch below.
    /// </summary>
    public TypeOfReplay replayType = TypeOfReplay.EVERYPLAY;

    /// <summary>
    /// Last condition in CanRecord; Start sets it true through EnableRecording.
    /// </summary>
    private bool recordEnabled = false;
    /// <summary>
    /// Only EnableFaceRecording sets this true, and StopRecording resets it after a face cam
    /// session, so it must be enabled again before each StartRecording for the face cam to be used.
    /// </summary>
    private bool faceCamEnabled = false;

    // Use this for initialization
    void Start () {

	    // Each handler receives the sending Component and ignores it.
	    GameManager.NotificationManager.AddListener(NotificationsKeyProvider.PAUSE_GAME, PauseGame);
	    GameManager.NotificationManager.AddListener(NotificationsKeyProvider.RESUME_GAME, ResumeGame);
	    GameManager.NotificationManager.AddListener(NotificationsKeyProvider.LEVEL_START, LevelStart);
	    GameManager.NotificationManager.AddListener(NotificationsKeyProvider.RETURN_MENU, ReturnMenu);
	    GameManager.NotificationManager.AddListener(NotificationsKeyProvider.SHOW_RESULT, ShowResult);
	    GameManager.NotificationManager.AddListener(NotificationsKeyProvider.RESTART_STATS, RestartStats);

        // Until the readiness event fires with true, CanRecord stays false and every
        // notification-driven call below does nothing.
        Initialize();
        EnableRecording();

	}

    void ShowResult(Component sender)
    {
        // IsRecording is false whenever CanRecord is false, so metadata is written only after
        // stopping an active recording.
        if (IsRecording()) {
            StopRecording();
            SaveData();
        }
    }

    void ReturnMenu(Component sender)
    {
        // No check is needed here because StopRecording applies its own CanRecord gate.
        StopRecording();
    }

    void LevelStart(Component sender) {
        // A fresh start records on any scene except "Menu". A restart resumes a paused video and
        // starts a new one only if none is running. Example: pause, then restart, so IsPaused is
        // true, ResumeRecording continues the video, IsRecording is then true and no new video
        // starts.
        if (!GameManager.SceneManager.IsRestart()) {
            if (!GameManager.SceneManager.currentSceneName.Equals("Menu")) {
                StartRecording();
            }
        } else {
            if (CanRecord()) {
                ResumeRecording();
                if (!IsRecording()) StartRecording();
            }
         }
    }

    void ResumeGame(Component sender) {
        ResumeRecording();
    }

    void PauseGame(Component sender) {
        PauseRecording();
    }
    
    // Update is called once per frame
    void Update () {
	    
	}

    public void Initialize() {
        // Cleared before subscribing, so a previous readiness value cannot carry over.
        EveryplayInitialised = false;
        switch (replayType) {
            // The permission result is read later through FaceCamIsRecordingPermissionGranted in
            // the face cam checks.
            case TypeOfReplay.EVERYPLAY: {
                    // Register to received the message when the recording session is ready to go
                    Everyplay.ReadyForRecording += OnReadyForRecording;
                    // Start the request to get the recording permission for FaceCam
                    Everyplay.FaceCamRequestRecordingPermission();

                    break;
                }
            
            // Nothing is set up for these types, so EveryplayInitialised stays false.
            case TypeOfReplay.REPLAY_KIT: {
                    break;
                }
            case TypeOfReplay.STEAM: {
                    break;
                }
            case TypeOfReplay.NONE: {
                    break;
                }
            // Values outside the enum get the same setup as EVERYPLAY.
            default: {
                    // Register to received the message when the recording session is ready to go
                    Everyplay.ReadyForRecording += OnReadyForRecording;
                    // Start the request to get the recording permission for FaceCam
                    Everyplay.FaceCamRequestRecordingPermission();
                    break;

                }
        }
    }

    public void OnReadyForRecording(bool enabled) {
        // Mirrors the latest report, so a later false event turns recording off through CanRecord.
        EveryplayInitialised = enabled;
    }

    private void CheckForRecordingPermission(bool granted) {
        if (granted) {
        }

    }

    /// <summary>
    /// All four conditions must hold. Example: the SDK is ready and supported, but after
    /// DisableRecording this returns false.
    /// </summary>
    public bool CanRecord() {
        switch (replayType) {
            case TypeOfReplay.EVERYPLAY: {
                    return EveryplayInitialised && Everyplay.IsRecordingSupported() && Everyplay.IsSupported() && recordEnabled;
                }
            case TypeOfReplay.REPLAY_KIT: {
                    return false;
                }
            case TypeOfReplay.STEAM: {
                    return false;
                }
            case TypeOfReplay.NONE: {
                    return false;
                }
            default: {
                        return EveryplayInitialised && Everyplay.IsRecordingSupported() && Everyplay.IsSupported() && recordEnabled;
                    }
        }
    }

    /// <summary>
    /// Same as CanFaceRecording plus the faceCamEnabled flag; StartRecording and StopRecording use
    /// this stricter check.
    /// </summary>
    public bool CanFaceRecord() {
        switch (replayType) {
            case TypeOfReplay.EVERYPLAY: {
                    return Everyplay.FaceCamIsVideoRecordingSupported() && Everyplay.FaceCamIsRecordingPermissionGranted() && faceCamEnabled;
                }
            case TypeOfReplay.REPLAY_KIT: {
                    return false;
                }
            case TypeOfReplay.STEAM: {
                    return false;
                }
            case TypeOfReplay.NONE: {
                    return false;
                }
            default: {
                    return Everyplay.FaceCamIsVideoRecordingSupported() && Everyplay.FaceCamIsRecordingPermissionGranted() && faceCamEnabled;
            }
        }
    }

    /// <summary>
    /// Reports only device support and permission, ignoring faceCamEnabled.
    /// </summary>
    public bool CanFaceRecording() {
        switch (replayType) {
            case TypeOfReplay.EVERYPLAY: {
                    return Everyplay.FaceCamIsVideoRecordingSupported() && Everyplay.FaceCamIsRecordingPermissionGranted();
                }
            case TypeOfReplay.REPLAY_KIT: {
                    return false;
                }
            case TypeOfReplay.STEAM: {
                    return false;
                }
            case TypeOfReplay.NONE: {
                    return false;
                }
            default: {
                    return Everyplay.FaceCamIsVideoRecordingSupported() && Everyplay.FaceCamIsRecordingPermissionGranted();
            }
        }
    }

    public void EnableRecording() {
        // Its only effect is the last term of CanRecord.
        recordEnabled = true;
    }

    public void DisableRecording() {
        recordEnabled = false;
    }

    public void EnableFaceRecording() {
        faceCamEnabled = true;
    }

    public void DisableFaceRecording() {
        faceCamEnabled = false;
    }
    
    /// <summary>
    /// Attaches scene stats to the Everyplay video as keyed metadata. There is no CanRecord gate
    /// here, and a value outside the enum matches no case, so nothing is written for it.
    /// </summary>
    public void SaveData() {
        switch (replayType) {
            case TypeOfReplay.EVERYPLAY: {
                Everyplay.SetMetadata("stars", GameManager.SceneManager.starsCount);
                Everyplay.SetMetadata("deaths", GameManager.SceneManager.kills);
                Everyplay.SetMetadata("level", Application.loadedLevelName);
                Everyplay.SetMetadata("level", Application.loadedLevelName);
                break;
            }

            case TypeOfReplay.REPLAY_KIT: {
                break;
            }
            case TypeOfReplay.STEAM: {
                break;
            }
            case TypeOfReplay.NONE: {
                break;
            }
        }
    }

    public void StartRecording() {
        // Each successful call ends any running video and begins a new one.
        if (CanRecord()) {
            switch (replayType) {
                case TypeOfReplay.EVERYPLAY: {
                        if (CanFaceRecord()) {
                            // The session is stopped before the preview is configured and started
                            // again, so each call begins a new face cam session with the layout
                            // below.
                            Everyplay.FaceCamStopSession();
                            Everyplay.FaceCamSetPreviewOrigin(Everyplay.FaceCamPreviewOrigin.BottomLeft);
                            // The preview size and offsets are picked by the interface idiom the
                            // SDK reports.
                            if (Everyplay.GetUserInterfaceIdiom() == 1) { // iPad on 320x240 pixel
                                Everyplay.FaceCamSetPreviewSideWidth(80);
                                Everyplay.FaceCamSetPreviewPositionX(22);
                                Everyplay.FaceCamSetPreviewPositionY(22);
                            } else // iPhone 480x320 pixels
                            {
	                            Everyplay.FaceCamSetPreviewSideWidth(40);
	                            Everyplay.FaceCamSetPreviewPositionX(12);
	                            Everyplay.FaceCamSetPreviewPositionY(12);
                            }
                            Everyplay.FaceCamStartSession();
                        }
                        // Stops any capture in progress so StartRecording always opens a new
                        // video.
                        Everyplay.StopRecording();
                        Everyplay.StartRecording();
                        break;
                    }

                case TypeOfReplay.REPLAY_KIT: {
                        break;
                    }
                case TypeOfReplay.STEAM: {
                        break;
                    }
                case TypeOfReplay.NONE: {
                        break;
                    }
            }
        }
    }

    public void ResumeRecording() {
        // Resumes only when Everyplay reports a pause. Calling this during active capture, or with
        // no video, changes nothing.
        if(CanRecord()) {
        switch (replayType) {
                case TypeOfReplay.EVERYPLAY: {
                        if (Everyplay.IsPaused()) {
                            Everyplay.ResumeRecording();
                        }
                        break;
                    }

                case TypeOfReplay.REPLAY_KIT: {
                        break;
                    }
                case TypeOfReplay.STEAM: {
                        break;
                    }
                case TypeOfReplay.NONE: {
                        break;
                    }
            }
        }
    }

    public void StopRecording() {
        // The face cam is disabled after its session stops, so later starts skip it until
        // EnableFaceRecording is called.
        if (CanRecord()) {
            switch (replayType) {
                case TypeOfReplay.EVERYPLAY: {
                        if (CanFaceRecord()) {
                            Everyplay.FaceCamStopSession();
                            DisableFaceRecording();
                        }
                        Everyplay.StopRecording();
                        break;
                    }

                case TypeOfReplay.REPLAY_KIT: {
                        break;
                    }
                case TypeOfReplay.STEAM: {
                        break;
                    }
                case TypeOfReplay.NONE: {
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Pauses only active capture. This pairs with the IsPaused check in ResumeRecording.
    /// </summary>
    public void PauseRecording() {
        if (CanRecord()) {
            switch (replayType) {
                case TypeOfReplay.EVERYPLAY: {
                        if (Everyplay.IsRecording()) {
                            Everyplay.PauseRecording();
                        }

                        break;
                    }

                case TypeOfReplay.REPLAY_KIT: {
                        break;
                    }
                case TypeOfReplay.STEAM: {
                        break;
                    }
                case TypeOfReplay.NONE: {
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Ends the current video. On the following LevelStart with a restart, ResumeRecording finds no
    /// pause and a new video starts.
    /// </summary>
    public void RestartStats(Component sender) {
        StopRecording();
    }

    /// <summary>
    /// Non-Everyplay types fall through to false, and so does any state where CanRecord fails.
    /// Example: after DisableRecording this returns false even if Everyplay is still capturing.
    /// </summary>
    public bool IsRecording() {
        if (CanRecord()) {
            switch (replayType) {
                case TypeOfReplay.EVERYPLAY: {
                        return Everyplay.IsRecording();
                    }

                case TypeOfReplay.REPLAY_KIT: {
                        break;
                    }
                case TypeOfReplay.STEAM: {
                        break;
                    }
                case TypeOfReplay.NONE: {
                        break;
                    }
            }
        }
        return false;
    }
}
