/*
 * Spawns a trouPrefab at the assigned transform every timer_invoke seconds. Each spawn schedules
 * the next one through Invoke.
 */
using UnityEngine;

public class GenerateurTrouNoirScript : MonoBehaviour {
	
	public Transform transform;
	public GameObject trouPrefab;
	public float timer_invoke = 1.5f; 
	
	void Start() {
		Invoke("SpawningBlackHole", timer_invoke);
	}
	
	void Update() {
		
	}
	
	void SpawningBlackHole(){
		Instantiate(trouPrefab, transform.position, transform.rotation);
		Invoke("SpawningBlackHole", timer_invoke);
		
	}        
}
