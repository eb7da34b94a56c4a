using UnityEngine;

public class CameraController : MonoBehaviour {
	private Transform player;
	private bool pause;
	// Use this for initialization
	void Start () {
		// Needs a scene object named "fish", which the camera follows.
		player = GameObject.Find("fish").transform;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 newCamera = player.position;
		// Only x and y follow the player. The camera keeps its own depth.
		newCamera.z = this.transform.position.z;
		this.transform.position = newCamera;		
	}

	void OnGUI(){
	
	}

}
