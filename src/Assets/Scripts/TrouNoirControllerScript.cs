using UnityEngine;

/// <summary>
/// Only the start position is recorded. FinTrou and OnBecameInvisible have no effect.
/// </summary>
public class TrouNoirControllerScript : MonoBehaviour {
	
	public float SpawnTime = 0.75f;
	public Vector2 speed = new Vector2(50, 50);
	private Vector2 initialisation;
	private Vector2 movement;
	public Vector2 fin;
	
	// Use this for initialization
	void Start () {
		initialisation = gameObject.transform.position;
		
	}
	// Update is called once per frame
	void Update () {
		FinTrou();
	}
	
	void OnBecameInvisible() {
		
	}	
	
	void FinTrou(){
		
	}
}
