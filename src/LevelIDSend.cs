/*
 * Makes its own Button send its label text to the GameManager object's GetLevelID through
 * SendMessage when clicked.
 */
using UnityEngine;

using UnityEngine.UI;

public class LevelIDSend : MonoBehaviour {

	public GameObject GameManagerObject;
	public GameObject thisButton;

	public string thisButtonText;

	public int thisButtonID;

	public Sprite[] LevelButtonSprites;

	void Start () {

		GameManagerObject = GameObject.Find ("GameManager");

		thisButton = this.gameObject;
		// The label is read once, so later text changes are not sent.
		thisButtonText = this.gameObject.GetComponentInChildren<Text>().text;

		Button thisButtonComponent = this.gameObject.GetComponent<Button>();
		thisButtonComponent.onClick.AddListener(SendLevelID);

	}
		
	public void SendLevelID() {

		GameManagerObject.SendMessage("GetLevelID", thisButtonText);

		}
}
