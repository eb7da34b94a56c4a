/*
 * Moves this object at a constant (speedX, speedY) velocity and destroys it once it is more than
 * distance_max from where it started. With the defaults it travels about 1.41 units per second and
 * lasts roughly 2.1 seconds.
 */
using UnityEngine;

public class GestionTrouNoir : MonoBehaviour {

	private float x_position_init;
	private float y_position_init;
	public float speedX = 1.0f;
	public float speedY = 1.0f;
	public float distance_max=3.0f;
	// Use this for initialization
	void Start () {
		
		rigidbody2D.velocity = new Vector2(speedX,speedY);
		x_position_init = transform.position.x;
		y_position_init = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		rigidbody2D.velocity = new Vector2(speedX,speedY);
		float dist = Vector3.Distance(new Vector3(x_position_init,y_position_init, transform.position.z), transform.position);
		
		if(dist >distance_max)
			Destroy (this.gameObject);
	}
}
