using UnityEngine;

public class testKill : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnCollisionEnter2D( Collision2D collision ) {
		// Kills whichever FlyLogic is found first, not necessarily the one that collided.
		FindObjectOfType<FlyLogic>().Kill(false);
	}
}
