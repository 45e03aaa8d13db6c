/*
 * Draws the RemorkGizmo.png editor icon at this object's position.
 */
using UnityEngine;

public class GizmoRemork : MonoBehaviour {


	void OnDrawGizmos (){

		Gizmos.DrawIcon (transform.position, "RemorkGizmo.png", false);
		
	}
	
}
