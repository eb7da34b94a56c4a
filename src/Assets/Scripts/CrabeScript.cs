using UnityEngine;

/// <summary>
/// Holds tuning values only. This class never reads speed or turnSpeed.
/// </summary>
public class CrabeScript : MonoBehaviour {
	
	public float speed;
	public float turnSpeed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
