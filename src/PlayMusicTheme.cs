/*
 * Starts music from a random clip when the object starts, or resumes it on a scene restart. It
 * also pauses and resumes on the game's pause and resume notifications, and in the "Menu" scene it
 * resumes on RETURN_APPLICATION as well.
 */
using UnityEngine;

public class PlayMusicTheme : MonoBehaviour
{
    //  Fields
    public AudioClip[] musicClips;
    public bool playOnStart = true;



    // Use this for initialization
    void Start()
    {
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.RESUME_GAME, ResumeGame);
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.PAUSE_GAME, PauseGame);
        if (GameManager.SceneManager.currentSceneName.Equals("Menu"))
        {
            GameManager.NotificationManager.AddListener(NotificationsKeyProvider.RETURN_APPLICATION, ResumeGame);
        }
        if (playOnStart)
        {
            // A restart resumes the current music instead of choosing a new clip.
            if (!GameManager.SceneManager.IsRestart())
            {
                StartMusic();
            }
            else
            {
                ResumeGame(this);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void StartMusic()
    {
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
        // be picked.
        GameManager.AudioManager.PlayMusic(musicClips[Random.Range(0, musicClips.Length)], 0.2f);
    }

    private void ResumeGame(Component sender)
    {
        GameManager.AudioManager.resumeMusic();
    }

    private void PauseGame(Component sender)
    {
        GameManager.AudioManager.PauseMusic();
    }
}
