/*
 * Runs the main menu: it plays listMusique[0], then loops listMusique[1], and loads GameScene on
 * confirm input. OnGUI keeps a two-entry selection in compte that the arrow keys or the horizontal
 * axis toggle. An invisible button loads the game only while entry 0 is selected.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	public AudioClip[] listMusique;
	public AudioClip selection_menu;
	private int indexMusique;

	private int compte;
	private bool axeTenu;
	private Color couleur1 = Color.green;
	private Color couleur2 = Color.white;
	
	// Use this for initialization
	void Start () {
		audio.clip = listMusique[0];
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		if(!audio.isPlaying){
			// Entry 0 plays only at startup. Every later end of track replays entry 1.
			if(indexMusique==0){ 
				indexMusique=1;
			}
			audio.clip = listMusique[indexMusique];
			audio.Play();
		}
		if(Input.GetKey(KeyCode.JoystickButton0)||Input.GetKey(KeyCode.KeypadEnter)){

			// While the confirm input is held, each frame schedules another LoadGame call one
			// second later.
			Invoke("LoadGame",1.0f);
		}
	}
	
	void LoadGame(){
		Application.LoadLevel("GameScene");
	}
	void OnGUI(){
		bool axe = Input.GetAxis("Horizontal") <0 || Input.GetAxis("Horizontal") >0;
		if(Event.current.type == EventType.Repaint){
			if(Input.GetKeyDown (KeyCode.UpArrow)||Input.GetKeyDown (KeyCode.DownArrow) || (axe && !axeTenu) ){
				Color echange = couleur1;
				couleur1 = couleur2;
				couleur2 = echange;
				compte = (compte+1)%2;
			}
			axeTenu = axe;
		}

		GUI.color = new Color(1, 1, 1, 0f);
		Rect retour = new Rect(Screen.width /2 - 65+10, Screen.height-80, 130,30);

		if(GUI.Button(retour,"") || Input.GetKey (KeyCode.JoystickButton0) ||Input.GetKeyDown("enter")){
			if(compte==0){
				audio.PlayOneShot(selection_menu);
				Application.LoadLevel("GameScene");
			}
		}	
	}
}
