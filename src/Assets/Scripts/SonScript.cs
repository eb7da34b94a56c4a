/*
 * Plays the son clip on a loop from this object's AudioSource while a Player-tagged collider is
 * inside its trigger. When any collider exits, the next Update stops the clip.
 */
using UnityEngine;

public class SonScript : MonoBehaviour {
	
	private bool emettreSon;
	public AudioClip son;
	
	// Use this for initialization
	void Start () {
		emettreSon = false;
		audio.clip = son;
	}
	
	// Update is called once per frame
	void Update () {
		if(emettreSon){
			if(!audio.isPlaying){
				audio.Play();
			}	
		}
		else{
			audio.Stop();
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			emettreSon = true;
		}
	}
	
	void OnTriggerStay2D(Collider2D other) {
		if(other.tag == "Player"){
			emettreSon = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D other) {
		emettreSon = false ;
	}
}
