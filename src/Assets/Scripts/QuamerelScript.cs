using UnityEngine;

public class QuamerelScript : MonoBehaviour {
	public AudioClip QuamerelSound;
	// Use this for initialization
	void Start () {
		// The sound plays at 2 seconds and the main menu loads at 4.
		Invoke("Sound",2f);
		Invoke("Game",4f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Sound(){
		audio.clip = QuamerelSound;
		audio.Play();
	}

	void Game(){
		Application.LoadLevel("MainMenu");
	}
}
