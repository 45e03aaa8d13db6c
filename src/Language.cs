/*
 * Shows the level page texts in English or Turkish, read from lang.xml in the data folder.
 * OnEnable builds the Lang reader, Start loads the current language and fills the texts, and each
 * ChangeLanguage call switches language and fills them again.
 */
using UnityEngine;
using Mono.Xml;
using System.IO;

using UnityEngine.UI;

public class Language : MonoBehaviour {

	Lang LMan;

	//Page Headers

	public Text GaragePageTitle;
	public Text GaragePageDesc;
	public Text LevelPageTitle;
	public Text LevelPageDescription;


	//Page Button Texts

	public Text btn_Next;
	public Text btn_Back;
	public Text btn_Play;

	string currentLang = "English";

	public void OnEnable() {

		// OnEnable runs before Start, so LMan already exists when Start calls setLanguage on it.
		LMan = new Lang(Path.Combine(Application.dataPath, "lang.xml"), currentLang, false);
	}

	// Use this for initialization
	void Start () {
	
		LMan.setLanguage(Path.Combine(Application.dataPath, "lang.xml"), currentLang);

		UpdateLanguage ();
	}

	/// <summary>
	/// Flips between the two languages; any other currentLang value is kept, but the texts are
	/// still refreshed.
	/// </summary>
	public void ChangeLanguage() {
		if (currentLang == "English") {
				currentLang = "Turkish";
		} 
		else if (currentLang == "Turkish") {
				currentLang = "English"; 
		}

	Debug.Log (currentLang);

	UpdateLanguage ();
	}

	private void UpdateLanguage() {
		// The file is loaded again for the current language before any key is read.
		LMan.setLanguage(Path.Combine(Application.dataPath, "lang.xml"), currentLang);

		LevelPageTitle.text = LMan.getString("LevelPageTitle");
		LevelPageDescription.text = LMan.getString("LevelPageDescription");
		btn_Next.text = LMan.getString ("NextButton");
		btn_Back.text = LMan.getString ("BackButton");
		btn_Play.text = LMan.getString ("PlayButton");
	}
}
