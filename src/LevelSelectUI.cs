using UnityEngine;
using UnityEngine.UI;

public class LevelSelectUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		for(var i = 0; i <= transform.childCount; ++i) {
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
