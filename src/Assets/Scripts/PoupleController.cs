/*
 * Moves this object back and forth between its start point and a point distance units away along
 * its Z rotation, at vitesse units per second.
 */
using UnityEngine;

public class PoupleController : MonoBehaviour {

	public float distance;
	public int vitesse;
	private Vector3 coordOffset;
	private Vector3 coordTarget;
	private Vector3 coordDestination;
	// Use this for initialization
	void Start () {
		coordOffset = this.transform.position;
		coordTarget = this.transform.position;
		coordTarget.x += Mathf.Cos(this.transform.eulerAngles.z*Mathf.Deg2Rad)*distance;
		coordTarget.y += Mathf.Sin(this.transform.eulerAngles.z*Mathf.Deg2Rad)*distance;
		coordDestination = coordTarget;
	}
	
	// Update is called once per frame
	void Update () {
		// MoveTowards lands on the destination once it is within one step, so these equality
		// checks are met at each end and flip the destination.
		if (this.transform.position == coordTarget){
			coordDestination = coordOffset;
		}else if(this.transform.position == coordOffset){
			coordDestination = coordTarget;
		}
		this.transform.position = Vector3.MoveTowards(this.transform.position,coordDestination,Time.deltaTime * vitesse);
	}
}
