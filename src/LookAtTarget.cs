/*
 * Each frame, turns this object toward the current car and scales it by their distance.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {

	public Transform target;
	// Use this for initialization
	void Start () {
	
		target = GameManager.GM.CurrentCar.transform;
	}
	
	// Update is called once per frame
	void Update () {
	
		Vector3 newpos = target.position - transform.position;
		float laserdistance = newpos.magnitude;
		// Using this object's own height keeps the turn flat, around the vertical axis only.
		Vector3 cameraaxispos = new Vector3 (target.position.x, this.transform.position.y, target.position.z);
		this.transform.LookAt (cameraaxispos);

		// At distance 150 the scale is 1; at 300 it is 2.
		this.transform.localScale = new Vector3 (laserdistance / 150, laserdistance / 150, laserdistance / 150);

		}
}
