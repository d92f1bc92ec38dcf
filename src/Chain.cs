/*
 * Chooses a random clip index from the list whenever the object becomes visible to a camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chain : MonoBehaviour
{
    public List<AudioClip> chainClip;
    /// <summary>
    /// Stays -1 until the object first becomes visible.
    /// </summary>
    private int index = -1;

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    public void OnBecameVisible()
    {
        // The integer upper bound is exclusive, so a non-empty list always yields a valid index.
        index = Random.Range(0, chainClip.Count);
    }

    public void OnBecameInvisible()
    {

    }
}
