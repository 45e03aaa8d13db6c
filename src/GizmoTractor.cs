/*
 * Draws the TractorGizmo.png editor icon at this object's position.
 */
using UnityEngine;

public class GizmoTractor : MonoBehaviour {

	void OnDrawGizmos (){

		Gizmos.DrawIcon (transform.position, "TractorGizmo.png", false);

	}
}
