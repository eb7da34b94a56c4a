/*
 * Chases like the crab script: while a Player-tagged collider is inside this trigger, the parent
 * EnemyFantomeController moves toward and turns to face the last recorded player position, and
 * this object's AudioSource plays the son clip. Once any collider exits, Update stops the sound
 * every frame.
 */
using UnityEngine;

public class AggroPhantom : MonoBehaviour {
	public AudioClip son;
	private bool isAggro;
	private Vector3 target;
	private float lastUp;
	
	// Use this for initialization
	void Start () {
		isAggro = false;
		audio.clip = son;
	}
	
	// Update is called once per frame
	void Update () {
		if(isAggro){
			EnemyFantomeController fantome = transform.parent.GetComponent<EnemyFantomeController>();
			float step = fantome.speed * Time.deltaTime;
			fantome.transform.position = Vector3.MoveTowards(fantome.transform.position,target,step);
			//lookAt
			Vector3 direction = target - fantome.transform.position;
			float angle = Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg;
			fantome.transform.rotation = Quaternion.Slerp(fantome.transform.rotation,Quaternion.Euler(0,0,angle ), fantome.turnSpeed * Time.deltaTime);

			// The clip is restarted only after it ends, so it loops for as long as the chase
			// lasts.
			if(!audio.isPlaying){
				audio.Play();
			}
		}
		else{
			audio.Stop();
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			isAggro = true;
			target = other.transform.position;
		}
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.tag == "Player") {
			isAggro = true;
			target = other.transform.position;
		}
	}


	void OnTriggerExit2D(Collider2D other) {
			isAggro = false;
	}
}
