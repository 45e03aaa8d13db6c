using UnityEngine;

using UnityEngine.UI;

public class LoadManager : MonoBehaviour {

	public AudioClip wisp;

	public int LCounter = 18;
	public int SCounter;

	public bool sw;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void PlaySoundFX () {
	
				AudioSource aS = GetComponent<AudioSource> ();
				aS.clip = wisp;
				aS.Play ();
	}


	public void LoadCounter () {
	
			PlaySoundFX();
			LCounter--;

			// Each dropped load lowers LCounter. The fail screen opens once it is down to 6, on the
			// twelfth drop.
			if (LCounter <= 6) {
				MenuManager.MM.OpenLoadFail();
			}
	}

	public void SuccessCounter () {

		if (RemorkPark.RP.parking ) {
			SCounter ++;
		}

		// Counts only while parked; sw makes the success screen open once, at the eighth delivery.
		if (SCounter >= 8 && sw==false && RemorkPark.RP.parking) {
			MenuManager.MM.OpenSuccessScreen();
			sw = true;
			}
	}
}
