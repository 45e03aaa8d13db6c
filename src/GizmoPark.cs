/*
 * Draws the ParkGizmo.png editor icon ten units above this object.
 */
using UnityEngine;

public class GizmoPark : MonoBehaviour {

	void OnDrawGizmos (){

		Gizmos.DrawIcon (transform.position + new Vector3(0,10,0), "ParkGizmo.png", false);

	}
}
