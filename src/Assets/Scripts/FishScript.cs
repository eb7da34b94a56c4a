/*
 * Controls the player fish: the movement axes move and turn it, hazard triggers kill it and later
 * respawn it, and each collected souvenir advances a story state. That state indexes the music
 * list and a pair of colliders, and it decides which door buttons work. Time.timeScale at 0 acts
 * as the freeze signal. Start, souvenir pickups and the pause key set it, and OnGUI then shows the
 * intro image, a memory image or the pause menu until input sets it back to 1.
 */
using UnityEngine;

public class FishScript : MonoBehaviour {
	
	public float speed;
	private Vector2 movement;
	/// <summary>
	/// Where the fish reappears after dying. It starts at the spawn point and moves to each
	/// checkpoint the fish touches.
	/// </summary>
	private Vector3 respawnPosition;
	
	private Vector2 force;
	private bool isForce;
	private bool isMort;
	public Animator anim;
	private float timeFromDie;
	/// <summary>
	/// Number of souvenirs collected, used as an index into listMusique, colliders and
	/// souvenir_image.
	/// </summary>
	private int state;
	/// <summary>
	/// True until the intro image is dismissed, so the first freeze shows that image rather than a
	/// memory.
	/// </summary>
	private bool debut;
	public float turnSpeed;
	/// <summary>
	/// Marks a freeze caused by the pause key, which shows the pause menu instead of a memory
	/// image.
	/// </summary>
	private bool pause;
	private float lastWind;
	
	//son
	public AudioClip lecture;
	public AudioClip player_mort;
	public AudioClip musique_narration;
	public AudioClip musique_poisson;
	public AudioClip[] listMusique;
	public AudioClip[] listMusiqueNiveau3;


	
	/// <summary>
	/// Highlighted pause menu entry: 0 for Reprendre, 1 for Menu.
	/// </summary>
	private int compte;
	/// <summary>
	/// Axis state from the previous repaint, so holding the stick toggles the selection once rather
	/// than every frame.
	/// </summary>
	private bool axeTenu;
	public int choix;
	private Color couleur1 = Color.green;
	private Color couleur2 = Color.white;
	//button door
	
	public GameObject button1;
	private bool ok_btn1;
	public GameObject button2;
	private bool ok_btn2;
	public GameObject button3;
	private bool ok_btn3;
	
	public GameObject porte1;
	public GameObject porte2;
	public GameObject porte3;
	public Texture [] souvenir_image;
	//debut du jeu avec image
	public Texture debutimage;
	
	public Sprite[] sprites;
	
	//variable gestion collider
	private int[] indexColliderCheat;
	/// <summary>
	/// Two colliders per state: index state*2 is used while still and state*2+1 while moving.
	/// </summary>
	[SerializeField]
	private Collider2D[] colliders;
	
	private int currentColliderIndex;
	
	private Vector3 position_init;
	
	// Use this for initialization
	void Start () {
		state = 0;
		debut = true;
		audio.clip = listMusique[0];
		// lecture holds the clip last chosen, so the end-of-track check in Update can tell when
		// level 3 music is playing.
		lecture=listMusique[0];
		audio.Play();
		respawnPosition = transform.position;
		position_init = transform.position;
		isForce = false;
		speed = 5.0f;
		// The game starts frozen, and OnGUI keeps the intro image up until the confirm input sets
		// timeScale back to 1.
		Time.timeScale = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isMort){
			float h = Input.GetAxis ("Horizontal");
			float v = Input.GetAxis ("Vertical");
			
			//si on doit bouger
			if(h!=0||v!=0){
				
				setBouge();
				
				//creation vecteur direction
				Vector3 v1 = new Vector3(h,v,0);
				
				//changement position
				transform.position+=v1*speed*Time.deltaTime;
				
				//changement orientation ??
				float angle = Mathf.Atan2(v, h) * Mathf.Rad2Deg ;
				
				// Past ±90 degrees the fish is rotated 180 around X with the angle negated. For
				// example, pressing left gives angle 180 and a target of Euler(180,0,-180).
				if(Mathf.Abs(angle)<=90){
					transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,0,angle), turnSpeed * Time.deltaTime);            
				}else{
					transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(180,0,-angle), turnSpeed * Time.deltaTime);            
				}
				
				// The pause key is read only inside the movement branch, so it takes effect only
				// while an axis is held.
				if(Input.GetKey (KeyCode.JoystickButton7)||Input.GetKey (KeyCode.KeypadEnter)){
					Time.timeScale=0;
					pause = true;
				}
				
			}else{
				setArret();
			}
			
			
			//audio
			if(!audio.isPlaying){
				
				// After the level 3 opening clip ends, listMusiqueNiveau3[1] plays. Otherwise the
				// track for the current state restarts.
				if(lecture == listMusiqueNiveau3[0]){
					audio.clip = listMusiqueNiveau3[1];
				}else{
					audio.clip = listMusique[state];
				}
					
				audio.Play();
			}
		}else{
			
			// One second of level time after death, the fish returns to the last respawn position
			// with zero velocity and input is read again.
			if(Time.timeSinceLevelLoad-timeFromDie>1.0){
				transform.position = respawnPosition;
				audio.Play();
				rigidbody2D.velocity = Vector3.zero;
				isMort = false;
			}
		}
		
		
		
	}

	//Gestion Colliders

	void setMort(){
		anim.SetBool("isBouge", false);
		anim.SetBool("isMort",true);
	}

	void setBouge(){
		// Switches to the moving collider of the current state. state must stay below
		// colliders.Length / 2.
		colliders[state*2].enabled=false;
		colliders[state*2+1].enabled=true;
		anim.SetBool("isBouge",true);
		anim.SetBool("isMort",false);
		
	}

	void setArret(){
		colliders[state*2].enabled=true;
		colliders[state*2+1].enabled=false;
		anim.SetBool("isBouge",false);
		anim.SetBool("isMort",false);
	}
	

	
	
	void FixedUpdate(){
		
	}
	
	
	void OnTriggerEnter2D(Collider2D other){
		// Any of these tags kills the fish. Movement input is ignored until the respawn delay in
		// Update passes.
		if(other.tag == "obstacle" || other.tag == "trouNoir"|| other.tag == "phantom"|| other.tag == "eclair"){
			anim.SetBool("isBouge", false);
			anim.SetBool("isMort",true);
			audio.Pause();
			audio.PlayOneShot(player_mort);
			rigidbody2D.velocity = Vector3.zero;
			timeFromDie= Time.timeSinceLevelLoad;
			isMort = true;
			setMort();
			
		}
		
		//souvenir atteint
		else if(other.tag == "souvenir"){
				
				audio.clip = musique_narration;
				lecture=musique_narration;
				audio.Play();
			// Both colliders of the old state are turned off before state increments, because
			// setBouge and setArret only touch the new pair from then on.
			colliders[state*2+1].enabled=false;
			colliders[state*2].enabled=false;
			state++;
			anim.SetInteger("state", state);
			if(state==1){
				button1.GetComponent<SpriteRenderer>().sprite = sprites[0];
			}
			if(state==2){
				button2.GetComponent<SpriteRenderer>().sprite = sprites[0];
				button3.GetComponent<SpriteRenderer>().sprite = sprites[0];
				
			}
			Destroy(other.gameObject);
			// Freezing time while pause is false makes OnGUI show the memory image for the new
			// state.
			Time.timeScale=0;
			
		}
		else if(other.tag == "checkpoint"){
			respawnPosition =  other.transform.position;
		}else if(other.tag == "vent"){
			// Pushes along the wind trigger's Z rotation with strength 100, scaled by its sens.
			// For example, a rotation of 90 with sens -1 gives roughly (0, -100).
			force = new Vector2(Mathf.Cos(other.transform.eulerAngles.z*Mathf.Deg2Rad)*100,Mathf.Sin(other.transform.eulerAngles.z*Mathf.Deg2Rad)*100);
			VentController vent = other.GetComponent<VentController>();
			force = force*vent.sens;
			isForce = true;
			rigidbody2D.AddForce(force);
		}else if(other.tag == "pirahnna"){
			// The pirahnna reacts only after the third souvenir.
			if(state==3){
				other.GetComponent<Animator>().Play("depart",-1,0);
				audio.clip = musique_poisson;
				audio.Play();
			}
			
		}
		//gestion porte
		else if(other.tag == "button1" && !ok_btn1 ){
			// Each door button opens its door once, and only at its matching state. button3 also
			// requires state 2.
			if(state==1){
				other.GetComponent<Animator>().Play("ButtonAnimation",-1,0);
				porte1.GetComponent<Animator>().Play("DoorAnimation",-1,0);
				ok_btn1 = true;
			}
			
		}
		else if(other.tag == "button2" && !ok_btn2 ){
			if(state==2){
				other.GetComponent<Animator>().Play("ButtonAnimation2",-1,0);
				porte2.GetComponent<Animator>().Play("DoorAnimation2",-1,0);
				ok_btn2 = true;
			}
				
		}
		else if(other.tag == "button3" && !ok_btn3 && state==2 ){
			
				other.GetComponent<Animator>().Play("ButtonAnimation3",-1,0);
				porte3.GetComponent<Animator>().Play("DoorAnimation3",-1,0);
				ok_btn3 = true;

			
		}
		// fin porte
		
		
		
	}

	/// <summary>
	/// The force is added again on every physics step the fish stays inside, so the push builds up
	/// on the rigidbody.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if(other.tag=="vent"){
			force = new Vector2(Mathf.Cos(other.transform.eulerAngles.z*Mathf.Deg2Rad)*100,Mathf.Sin(other.transform.eulerAngles.z*Mathf.Deg2Rad)*100);
			VentController vent = other.GetComponent<VentController>();
			force = force*vent.sens;
			isForce = true;
			rigidbody2D.AddForce(force);
		}
		
	}

	void OnTriggerExit2D(Collider2D other){
		
		if(other.tag=="vent"){
			isForce = false;

		}
	}


	void OnGUI() {
		
		// First freeze after Start: the intro image stays until JoystickButton0 or A is held.
		if(Time.timeScale==0 && debut){
			GUI.DrawTexture(new Rect(250, 80, 300, 150), debutimage, ScaleMode.StretchToFill, true, 10.0F);
			if(Input.GetKey (KeyCode.JoystickButton0) ||Input.GetKey (KeyCode.A)){
				Time.timeScale =1;
				debut = false;
			}
		}
		else if(Time.timeScale==0 && !pause){
			// States 1 to 3 show the matching souvenir_image. Any other value, such as after a
			// fourth souvenir, resets the fish and loads EndScene.
			switch(state){
			case 1: GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), souvenir_image[state-1], ScaleMode.StretchToFill, true, 10.0F);
				break;
			
			case 2: GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), souvenir_image[state-1], ScaleMode.StretchToFill, true, 10.0F);
				break;
			
			case 3: GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), souvenir_image[state-1], ScaleMode.StretchToFill, true, 10.0F);
				break;
			default:
				state=0;
				transform.position = position_init;
				ok_btn1 = false;
				ok_btn2 = false;
				ok_btn3 = false;
				Time.timeScale=1;
				Application.LoadLevel("EndScene");
				break;
			
			}
			
			
			Rect ok = new Rect(Screen.width/2 - 50, Screen.height-30, 100,20);
			// Confirming resumes time and switches to the music for the next stage. At state 3 no
			// case matches, so the current clip keeps playing.
			if(GUI.Button(ok,"Ok") ||Input.GetKey (KeyCode.JoystickButton0) ||Input.GetKey (KeyCode.A)){
				Time.timeScale = 1;
				
				switch(state){
				case 1: 
					audio.clip = listMusique[1];
					lecture=listMusique[1];
					audio.Play();
					break;
				
				case 2: 
					audio.clip = listMusiqueNiveau3[0];
					lecture = listMusiqueNiveau3[0];
					audio.Play();
					break;
				
				}
				
				
			}
			
		}
		if(Time.timeScale==0 && pause){
			
			bool axe = Input.GetAxis("Vericale") == 1f || Input.GetAxis("Vericale") == -1f;
			// The selection toggles only during Repaint, so a key press is handled once per frame
			// rather than once for every GUI event.
			if(Event.current.type == EventType.Repaint){
				if(Input.GetKeyDown (KeyCode.UpArrow)||Input.GetKeyDown (KeyCode.DownArrow) || (axe && !axeTenu) ){
					Color echange = couleur1;
					couleur1 = couleur2;
					couleur2 = echange;
					compte = (compte+1)%2;
				}
				axeTenu = axe;
			}
			
			GUI.color = couleur1;
			Rect retour = new Rect(Screen.width /2 - 75, 2*Screen.height /3 - 25, 150,50);
			if(GUI.Button(retour,"Reprendre") ||Input.GetKey (KeyCode.JoystickButton0) ||Input.GetKeyDown("enter")){
				// Both buttons react to the same confirm input, and compte decides which one acts.
				if(compte==0){
					Time.timeScale=1;
					pause = false;
				}
			}
			
			GUI.color = couleur2;
			retour = new Rect(Screen.width /2 - 75, 2*Screen.height /3 - 25+60, 150,50);
			if(GUI.Button(retour,"Menu") || Input.GetKey (KeyCode.JoystickButton0) ||Input.GetKeyDown("enter")){
				if(compte==1){
					Application.LoadLevel("GameScene");
				}
			}			
			
		}
	}
}
