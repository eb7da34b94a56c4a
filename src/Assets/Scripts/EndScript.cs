/*
 * Draws a half-transparent button at the bottom centre of the screen that loads the MainMenu
 * scene.
 */
using UnityEngine;

public class EndScript : MonoBehaviour {
	
		
	void OnGUI(){
	
		GUI.color = new Color(1, 1, 1, 0.5f);
		Rect retour = new Rect(Screen.width /2 - 65+10, Screen.height-30, 130,30);
	
		if(GUI.Button(retour,"Return to Menu")){
			Application.LoadLevel("MainMenu");
		}
	}
}
