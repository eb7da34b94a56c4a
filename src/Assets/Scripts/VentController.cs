using UnityEngine;

public class VentController : MonoBehaviour {
	//variables
	public int sens;
	
	// Use this for initialization
	void Start () {
		// Wind zones are hidden in play. sens scales the force FishScript applies.
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
