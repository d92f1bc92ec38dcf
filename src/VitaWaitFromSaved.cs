using UnityEngine;

/// <summary>
/// Start screen that opens the menu once saved progress has loaded.
/// </summary>
public class VitaWaitFromSaved : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Listener is added before AutoLoad so a load that finishes at once is still heard.
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.GAME_LOADED, LoadCocplete);
        GameManager.SaveManager.AutoLoad();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LoadCocplete(Component sender)
    {
        GameManager.SceneManager.LoadScene("Menu", false);
    }
}
