using UnityEngine;

/// <summary>
/// No behaviour here. Doors are animated from FishScript through their Animator.
/// </summary>
public class DoorScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
