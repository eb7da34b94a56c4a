using UnityEngine;

public class checkpoint : MonoBehaviour {

	// gestion de checkpoints
	// Use this for initialization
	void Start () {
		// Checkpoint markers are hidden in play, and FishScript respawns the player at them.
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
