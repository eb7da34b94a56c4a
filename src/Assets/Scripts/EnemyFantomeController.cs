using UnityEngine;

/// <summary>
/// AggroCrabe and AggroPhantom on a child trigger read speed and turnSpeed from here.
/// </summary>
public class EnemyFantomeController : MonoBehaviour {
	public float speed;
	public float turnSpeed;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
