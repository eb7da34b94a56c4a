using UnityEngine;

public class GraviteScript : MonoBehaviour
{
	private GameObject[] trous;
	public float maxGravDist = 4;
	public float maxGravity = 35;

	// Use this for initialization
	void Start ()
	{
	}

	void FixedUpdate ()
	{
		// The holes are searched by tag every physics step, so new spawns are included at once.
		this.trous = GameObject.FindGameObjectsWithTag("trouNoir");
		foreach (GameObject target in this.trous) {
			
			//distance entre la gravite et joueur
			float distance = Vector3.Distance(target.transform.position, this.transform.position);
			//si le joueur est sur la gravite
			if (distance <= this.maxGravDist) {

				
				
				// Velocity is cleared before each pull, so the force alone sets the motion near a
				// hole.
				rigidbody2D.velocity = Vector3.zero;
				//on prends la direction entre le joueur et la gravity
				Vector3 sense = target.transform.position - this.transform.position;
				Debug.Log(target.renderer.bounds.size.x);
				//la force ajouté est sense*le coef atténiant avec distance * le coef de gravite * la taille du trou noir
				rigidbody2D.AddForce(sense.normalized * (1-(distance/this.maxGravDist))*this.maxGravity*(2*target.renderer.bounds.size.x));
			}
		}
	}
}
