/*
 * On hitting Terrain a load calls LoadCounter, on hitting Park it calls SuccessCounter, and is
 * destroyed either way.
 */
using UnityEngine;

public class Loads : MonoBehaviour {
	//Loadlama Pist Objesi
	public GameObject LoadManagerObject;

	

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Terrain") {
			LoadManagerObject.SendMessage ("LoadCounter");
			Destroy (this.gameObject);
		}

		if (other.gameObject.tag == "Park") {
			LoadManagerObject.SendMessage ("SuccessCounter");
			Destroy (this.gameObject);
		}

	}

}
