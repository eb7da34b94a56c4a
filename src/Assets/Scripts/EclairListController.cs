/*
 * Cycles through the eclairs array so that one entry at a time has its collider enabled, moving to
 * the next every 0.6 seconds of level time and replaying its animation from the start.
 */
using UnityEngine;

public class EclairListController : MonoBehaviour {

	private float lastEclair;
	public int nbEclairs;
	[SerializeField]
	private GameObject[] eclairs;
	private int indexCurrentEclair;
	private int indexLastEclair;


	// Use this for initialization
	void Start () {
		lastEclair = Time.timeSinceLevelLoad;
		indexCurrentEclair = 0;
		indexLastEclair = 0;
		foreach(GameObject eclair in eclairs){
			eclair.collider2D.enabled = false;
		}
		activeEclair(0);


	}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeSinceLevelLoad - lastEclair > 0.6f){
			desactiveEclair(indexCurrentEclair);
			// Wraps by nbEclairs, not by the array length. With nbEclairs 3 the order is 0, 1, 2,
			// 0, so nbEclairs must be at least 1 and no larger than the array.
			indexCurrentEclair = (indexCurrentEclair+1) % nbEclairs;
			activeEclair(indexCurrentEclair);
			lastEclair = Time.timeSinceLevelLoad;

		}
	}

	void activeEclair(int index){
		eclairs[index].collider2D.enabled = true;
		eclairs[index].GetComponent<Animator>().Play("eclairAnimation",-1,0);

	}

	void desactiveEclair(int index){
		eclairs[index].collider2D.enabled = false;
	}
}
