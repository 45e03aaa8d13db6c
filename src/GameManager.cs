/*
 * Runs a level-based game with a car and a Remork object from one shared instance reached through
 * GM. It keeps coins, fuel, level progress and settings in PlayerPrefs. LoadLevel rebuilds a
 * level: it picks the car through CurrentCarUpdate, replaces the level, park and arrow objects,
 * places the car and the Remork, and sets the countdown from LevelFinishTimes. Update then
 * advances distance, fuel and time once per calculateFrequency seconds. A saved LevelStatus of 0
 * blocks loading, 4 marks a level opened but unrated, and 3, 2 or 1 rate it by the time left.
 * Pauses set Time.timeScale to 0 and stop sounds, and the matching resumes undo both.
 */
using UnityEngine;
using UnityEngine.UI;



public class GameManager : MonoBehaviour {

	/// <summary>
	/// Holds the first instance created; other scripts reach this manager through it.
	/// </summary>
	public static GameManager GM;

    public GoogleAnalyticsV4 googleAnalytics;

    public GameObject AdvertiseCamera;
    public GameObject UnityAdsObject;

    public int firstTime;

    public int defaultControlSettings;

	public  GameObject MenuManagerObject;

	public GameObject ModalUI;

	public  GameObject CurrentCar;

	/// <summary>
	/// Every entry must be assigned, because CurrentCarUpdate touches each one and MenuManager's
	/// carIndex picks one by position.
	/// </summary>
	public  GameObject[] CarModels = new GameObject[2];

	public  int CarModelIndex;
	
	public  Rigidbody rbCar;
	public  Rigidbody rbRomork;

	public  GameObject Remork;
	public  GameObject PlayerCamera;

	public  GameObject StaticLevelPrefab;
	public  GameObject StaticLevel;

	public  GameObject[] LevelPrefs = new GameObject[2];

	public  Image img_LevelTime;
	public  Text txt_LevelTime;
	/// <summary>
	/// Drops by one on each counting tick of Update; SaveLevelStatus rates the run from what
	/// remains, and the timeout check fires at zero or below.
	/// </summary>
	public  float currentLevelTime;
	
	public  GameObject currentLevelPrefab;
	public  GameObject currentParkPrefab;
	public  GameObject currentArrowPrefab;
	public  GameObject remorkArrowPrefab;
    public Transform romorkCenterTransform;

	public  Transform carPosition;
	public  Transform remorkPosition;
	public  int LevelID;
	public GameObject ParkPrefab;
	public GameObject ArrowPrefab;
	public Transform ParkPosition;

    public GameObject CameraPositionsParent;
    /// <summary>
    /// CurrentCarUpdate rebuilds this from the children of the car's second child, and LoadLevel's
    /// CameraModeSelect(1) needs at least two entries.
    /// </summary>
    public Transform[] CameraPositions = new Transform[2];

	public GameObject Cube;

	public GameObject InGameMenuObject;

	public  bool inGameMenu;
	public  bool inGame;

	/// <summary>
	/// Rises by one per counting tick; at 10 an interstitial is requested, and at 60 or more one is
	/// shown on level load or menu open, which resets this to 0.
	/// </summary>
	public int adTimer;

	public GameObject AdvertisePage;
	/// <summary>
	/// Limits the request in Update to one per cycle until an ad is shown again, which sets this
	/// back to true.
	/// </summary>
	private bool AdRequestSwitch = true;
	public int CameraModIndex;

	/// <summary>
	/// Index into StartPositions, moved by the arrow keys in Update.
	/// </summary>
	public int i;
	public Transform[] StartPositions = new Transform[2];

	/// <summary>
	/// Indexed by LevelID; gives each level's starting time and the full value for the time bar
	/// fill.
	/// </summary>
	public float[] LevelFinishTimes = new float[31];

	public GameObject testCubes;
	public Transform testCubeSpawnPoint;

	public Animator LiftAnimation;
	public GameObject LiftObject;
	public bool LiftSwitch;
	public AudioClip liftSoundFX;
	public AudioClip liftSoundClose;
	public AudioClip[] playSFX = new AudioClip[5];
	public AudioClip AmbienceSFX;
	
	public RectTransform FuelBarProgress;
	/// <summary>
	/// Base x position that FuelLost subtracts distance from; Start sets it from the saved fuel and
	/// FuelFill resets it to 0.
	/// </summary>
	private float FuelXPos;
	private float FuelYPos;
	private float currentFuelXPos;
	public float maxFuel;
	public float CurrentFuel;
	/// <summary>
	/// Bar units per fuel unit, 160 divided by maxFuel.
	/// </summary>
	private float FuelDelta;
	public Text CurrentFuelText;

	public float CarSpeed;
	/// <summary>
	/// Builds up in Update and is zeroed by FuelFill; FuelLost derives fuel from it.
	/// </summary>
	public float DistanceMeter;
	/// <summary>
	/// Time.time at which Update runs its next counting tick.
	/// </summary>
	internal float nextCalculation;
	public float calculateFrequency = 1f;
	/// <summary>
	/// Equals 1 while the single extra-time offer is still open in this level; LoadLevel sets it
	/// and the first offer clears it.
	/// </summary>
	public int timeoutCount;

	//Game Stats
	public int TotalCoin;
	public Text txt_TotalCoin;

	public int EarnedCoin;
	public int tempLevelStatus;

	private GameObject OldStaticGameObject;

	public GameObject ForestSoundFX;

	public GameObject CurrentRomorkLoad;
	public GameObject RomorkLoad;
	public Transform RomorkLoadPosition;
	public GameObject[] RomorkLoads = new GameObject[3];

	public GameObject OldRomorkLoads;

	/// <summary>
	/// LoadCounterUpdate lowers this by one, and at zero or below the crash fail screen opens.
	/// </summary>
	public int LoadCounter;

	public WheelCollider RomorkWheelCollider_L;
	public WheelCollider RomorkWheelCollider_R;

    public GameObject LoadingScreen;

	

	/// <summary>
	/// Keeps the first instance as GM. A later Awake while GM is set destroys the new component.
	/// </summary>
	void Awake () 
	{
		if (GM != null)
			GameObject.Destroy(this);
		else
			GM = this;

	}
	
	void Start () 
	{

        googleAnalytics.StartSession();
        googleAnalytics.LogScreen("GameManager");


        // On a launch before "OneTime" is set, levels 0 and 1 become opened (status 4) before the
        // level sprites are drawn from those values.
        if (PlayerPrefs.GetInt("OneTime") != 1)
        {
            PlayerPrefs.SetInt("LevelStatus" + 0, 4);
            PlayerPrefs.SetInt("LevelStatus" + 1, 4);
            PlayerPrefs.SetInt("LastLevel", 1);
        }
        
		MenuManager.MM.UpdateLevelSprites();

		CameraSelect ();

		ForestSoundFX.SetActive (false);
		InGameMenuObject.SetActive (false);
		inGameMenu = false;

		UpdateLevelStatus ();

		CurrentFuel = PlayerPrefs.GetFloat ("CurrentFuel");

		// Worked example: maxFuel 100 gives FuelDelta 1.6, so a saved fuel of 50 puts the bar at
		// 50*1.6-160 = -80, and a full tank puts it at 0.
		FuelDelta = 160/maxFuel;
		FuelYPos = FuelBarProgress.anchoredPosition.y;
		FuelBarProgress.anchoredPosition = new Vector3(CurrentFuel*FuelDelta - 160, FuelYPos);
		// Kept as the base for FuelLost, which measures from this position rather than the live
		// one.
		FuelXPos = FuelBarProgress.anchoredPosition.x;

		// Runs before the first-launch FuelFill, whose pause path sends sound messages to
		// CurrentCar.
		CurrentCarUpdate ();

		// The first-time setup below runs only on the very first launch, before "OneTime" is set.
		if (PlayerPrefs.GetInt ("OneTime") == 1) {
			PlayerPrefs.SetInt ("FirstTime", 0);
		} else {
			PlayerPrefs.SetInt ("FirstTime", 1);
		}
		PlayerPrefs.SetInt("OneTime", 1);

		// A first launch refuels, grants 100 coins, and opens levels 0 and 1.
		if (PlayerPrefs.GetInt ("FirstTime") == 1) {
			FuelFill();
			PlayerPrefs.SetInt("playerCoin", 100);
			PlayerPrefs.SetInt ("LevelID", 0);
			PlayerPrefs.SetInt("LevelStatus" + 0, 4);
			PlayerPrefs.SetInt("LevelStatus" + 1, 4);
		}


		// GetInt returns 0 for a missing key, so these defaults are written on a fresh install
		// only; afterwards the flag stays 1.
		if (PlayerPrefs.GetInt("defaultControlSettings") == 0){

			PlayerPrefs.SetInt("ControlSettingsIcon", 1);
			PlayerPrefs.SetInt("AudioSettingsIcon", 5);

			MenuManager.MM.ControlType = 1;
			MenuManager.MM.AudioType = 5;

			MenuManager.MM.UpdateControlSettingsIcon();
			MenuManager.MM.UpdateAudioSettingsIcon();

			PlayerPrefs.SetInt ("defaultControlSettings", 1);

		}
		
	}



	public void LoadCounterUpdate (){
	
		LoadCounter -= 1;
		
		if (LoadCounter <= 0){
			
			MenuManager.MM.OpenCrashFail();
		}

	}


	/// <summary>
	/// Uses the same single AudioSource as the lift and ambience sounds, so starting any of them
	/// replaces the clip that was playing; soundIndex must lie within playSFX.
	/// </summary>
	public void PlaySFX(int soundIndex){

		AudioSource currentSFX = GetComponent<AudioSource> ();
		currentSFX.clip = playSFX[soundIndex];
		currentSFX.Play();

	}


	public void CurrentCarUpdate (){

		RemorkConnection.RConnection.TerminateRemorkConnection();

		CarModelIndex = MenuManager.MM.carIndex;
		
		// Hides each model first: it is moved to (-400,-400,-400), made kinematic, its scripts are
		// disabled and its sounds stopped, so only the model selected below stays live.
		for (int i = 0; i < CarModels.Length; i++) {

            CarModels[i].transform.GetChild(0).gameObject.SetActive(false);

			CarModels[i].transform.position = new Vector3(-400,-400,-400);
			CarModels[i].GetComponent<Rigidbody>().isKinematic = true;
			MonoBehaviour[] components = CarModels[i].GetComponents<MonoBehaviour>();
			foreach(MonoBehaviour component in components) component.enabled = false;

			CarModels[i].SendMessage("StopAll");
			CarModels[i].SendMessage("StopSound");
			

		}

		CarModels [CarModelIndex].SetActive (true);


			
		CurrentCar = CarModels [CarModelIndex];

        CurrentCar.transform.GetChild(0).gameObject.SetActive(true);
		
		
		// Re-enables every script on the selected model, undoing the loop above for that model
		// alone.
		MonoBehaviour[] components2 = CarModels[CarModelIndex].GetComponents<MonoBehaviour>();
		foreach(MonoBehaviour component in components2) component.enabled = true;

        Remork.SendMessage("WaitMessage");


        // The car's second child is expected to hold one child per camera view; their order sets
        // the view indices used by CameraModeSelect and CameraModeSwitch.
        CameraPositionsParent = CurrentCar.transform.GetChild(1).gameObject;

        CameraPositions = new Transform[CameraPositionsParent.transform.childCount];

        for (int i = 0; i < CameraPositionsParent.transform.childCount; i++)
        {
            
            CameraPositions[i] = CameraPositionsParent.transform.GetChild(i);
        }

	}


	/// <summary>
	/// Worked example: with FuelXPos 0, FuelDelta 1.6 and DistanceMeter 0.5, the bar moves to -50
	/// and fuel becomes (160-50)/1.6 = 68.75, shown as "69L". Below 1 the game stops at
	/// Time.timeScale 0 and the empty-fuel modal opens.
	/// </summary>
	public void FuelLost (){

		FuelBarProgress.anchoredPosition = new Vector3(FuelXPos - DistanceMeter*100, FuelYPos);
		currentFuelXPos = FuelBarProgress.anchoredPosition.x;
		CurrentFuel = (160 + currentFuelXPos)/FuelDelta;
		CurrentFuelText.text = CurrentFuel.ToString("0")+"L";
		PlayerPrefs.SetFloat("CurrentFuel", CurrentFuel);

		if (CurrentFuel < 1){
			Modal.MDL.FuelEmpthy();
			CurrentFuelText.text = "EMPTY";
			Time.timeScale = 0;
			StopAllSounds();
		}


	}

	/// <summary>
	/// Puts the bar at 0, its full position, and zeroes DistanceMeter, so the next FuelLost starts
	/// from a full tank.
	/// </summary>
	public void FuelFill (){
	
		CurrentFuel = maxFuel;
		DistanceMeter = 0;
		FuelBarProgress.anchoredPosition = new Vector3(0, FuelYPos);
		FuelXPos = FuelBarProgress.anchoredPosition.x;
		PlayerPrefs.SetFloat("CurrentFuel", CurrentFuel);
		CurrentFuelText.text = CurrentFuel.ToString("0")+"L";

		WaitForAds();
		
	}

	/// <summary>
	/// Costs 30 coins, read fresh from PlayerPrefs; with fewer coins, only the not-enough modal
	/// opens.
	/// </summary>
	public void BuyFuel (){
	
		TotalCoin = PlayerPrefs.GetInt("playerCoin");

		if (TotalCoin >= 30) {
			FuelFill();
			TotalCoin = TotalCoin - 30;
			PlayerPrefs.SetInt ("playerCoin", TotalCoin);
			MenuManager.MM.UpdateCoinText();
			Modal.MDL.CloseModalWindow();
			PlaySFX(0);

			WaitForAds();
		} else {
			Modal.MDL.CoinNotEnough();		
		
		}
	
	}

	public void ResumeButton (){

		Time.timeScale = 1;
		MenuManager.MM.CloseResumeScreen ();
		PlayAllSounds();
	}

	/// <summary>
	/// Pauses on the resume screen only during play, when the menu UI is inactive; ResumeButton
	/// undoes the pause.
	/// </summary>
	public void WaitForAds (){
	
		if (!MenuManager.MM.MenuUI.activeSelf) {
			MenuManager.MM.OpenResumeScreen ();
			Time.timeScale = 0;
			StopAllSounds ();
		}
	
	}


	/// <summary>
	/// Costs 50 coins and resets the countdown to 20; with fewer coins nothing happens.
	/// </summary>
	public void BuyExtraTime(){

		TotalCoin = PlayerPrefs.GetInt("playerCoin");
		
		if (TotalCoin >= 50) {
			
			TotalCoin = TotalCoin - 50;
			PlayerPrefs.SetInt ("playerCoin", TotalCoin);
			currentLevelTime = 20f;

			MenuManager.MM.UpdateCoinText();

			MenuManager.MM.CloseTimeOutScreen();
			
		}
		
	}

	public void WatchAdForTime(){
	
		Time.timeScale = 0;
		OpenUnityAds ();
		Time.timeScale = 1;
		currentLevelTime = 20f;
		MenuManager.MM.CloseTimeOutScreen();
	}

	public void WatchAdForFuel(){
		
		Time.timeScale = 0;
		OpenUnityAds ();
		Time.timeScale = 1;
		FuelFill ();
	}

	/// <summary>
	/// Replaces the saved coin total with 1000 outright.
	/// </summary>
	public void GivePlayerCoin(){
		PlayerPrefs.SetInt ("playerCoin", 1000);


	}

	/// <summary>
	/// Takes the level number as text; int.Parse throws on text that is not an integer.
	/// </summary>
	public void GetLevelID(string LevelIDMessage){

		LevelID = int.Parse(LevelIDMessage);
		LoadLevel();
	}


	/// <summary>
	/// Also refreshes TotalCoin from PlayerPrefs, and SaveLevelStatus later adds its reward to that
	/// value.
	/// </summary>
	public void UpdateLevelTime (){

		currentLevelTime = LevelFinishTimes [LevelID];
		TotalCoin = PlayerPrefs.GetInt("playerCoin");
		
	}

	/// <summary>
	/// Opens the next level (status 4) only if it was still 0, then rates this one by time left: 10
	/// or more gives tier 3, 5 to under 10 gives tier 2, and under 5 gives tier 1. A tier above the
	/// saved one, or a first rating over status 4, is saved and earns 20, 15 or 10; otherwise the
	/// run earns 10, 7 or 5. Example: 7 left with a saved 3 earns 7 and keeps 3.
	/// </summary>
	public void SaveLevelStatus (){

		if (PlayerPrefs.GetInt ("LevelStatus"+(LevelID+1)) == 0) {
			PlayerPrefs.SetInt("LevelStatus" + (LevelID+1), 4);
			PlayerPrefs.SetInt ("LastLevel", LevelID+1);

		}

		if (currentLevelTime >= 10) { //Challenger 

			tempLevelStatus = 3;
			
			// Status 4 counts as unrated here, even though 4 is numerically above every tier.
			if (tempLevelStatus > PlayerPrefs.GetInt ("LevelStatus" + LevelID) || PlayerPrefs.GetInt ("LevelStatus" + LevelID) == 4) {
				
				PlayerPrefs.SetInt ("LevelStatus" + LevelID, 3);
				
				EarnedCoin = 20;
				TotalCoin = TotalCoin + EarnedCoin;
			} else {
				EarnedCoin = 10;
				TotalCoin = TotalCoin + EarnedCoin;
			}
			
		}

		if (currentLevelTime >= 5 && currentLevelTime < 10) { //Veteran
			
			tempLevelStatus = 2;
			
			
			if (tempLevelStatus > PlayerPrefs.GetInt ("LevelStatus" + LevelID) || PlayerPrefs.GetInt ("LevelStatus" + LevelID) == 4) {
				PlayerPrefs.SetInt ("LevelStatus" + LevelID, 2);
				EarnedCoin = 15;
				TotalCoin = TotalCoin + EarnedCoin;
			} else {
				EarnedCoin = 7;
				TotalCoin = TotalCoin + EarnedCoin;
			}
			
		}
		
		if (currentLevelTime < 5) { //Novice
			tempLevelStatus = 1;
			
			
			if (tempLevelStatus > PlayerPrefs.GetInt ("LevelStatus" + LevelID) || PlayerPrefs.GetInt ("LevelStatus" + LevelID) == 4) {
				PlayerPrefs.SetInt ("LevelStatus" + LevelID, 1);
				EarnedCoin = 10;
				TotalCoin = TotalCoin + EarnedCoin;
			} else {
				EarnedCoin = 5;
				TotalCoin = TotalCoin + EarnedCoin;
			}
			
			
			
		}
		
		PlayerPrefs.SetInt ("playerCoin", TotalCoin);
		
	}

	public void UpdateLevelStatus (){

		MenuManager.MM.UpdateCoinText();

	}

	/// <summary>
	/// Resets progress: coins become 20, fuel is full, level 0 is opened, and levels 1 to 60 are
	/// set to 0 so they cannot be loaded.
	/// </summary>
	public void ClearLevelStatus(){

		ZeroCoin ();
		FuelFill ();
		PlayerPrefs.SetInt ("playerCoin", 20);
		MenuManager.MM.UpdateCoinText();
		

		PlayerPrefs.SetInt ("LevelStatus" + 0, 4);

		// Resets saved statuses for levels 1 to 60, the levels that UnlockAllLevels writes.
		for (int iStats = 1; iStats < 61; iStats++) {
			PlayerPrefs.SetInt("LevelStatus" + iStats, 0);
		}

		MenuManager.MM.UpdateLevelSprites();
		StopAllSounds ();

	}

	/// <summary>
	/// Marks levels 0 to 60 with status 3 and sets coins to 200.
	/// </summary>
	public void UnlockAllLevels(){
		FuelFill ();

		PlayerPrefs.SetInt ("playerCoin", 200);
		MenuManager.MM.UpdateCoinText();

		for (int iStats = 0; iStats < 61; iStats++) {
			PlayerPrefs.SetInt("LevelStatus" + iStats, 3);
		}

		MenuManager.MM.UpdateLevelSprites();
		StopAllSounds ();
	}

	public void ZeroCoin(){

		PlayerPrefs.SetInt ("playerCoin", 0);
		UpdateLevelStatus ();

	}

	/// <summary>
	/// Levels run from 0 to 59; stepping past 59 returns to the menu instead of loading a level.
	/// </summary>
	public void LoadNextLevel(){
	
		LevelID += 1;
		
		if (LevelID <= 59) {

			LoadLevel();

		} else {
		
			MenuManager.MM.OpenMenu();
			
		}
	}


	public void LoadLevel(){
	
		if (adTimer >= 60) {
            OpenGoogleAds();
		}

		MenuManager.MM.crash = false;

		RemorkConnection.RConnection.IncreaseSuspension ();

        googleAnalytics.LogScreen("Level ID = " + LevelID  + " | Car Model ID = " + CarModelIndex + " | Control Type = " + MenuManager.MM.ControlType);

		// A status of 0 means the level cannot be played, and then only sound 2 plays.
		if (PlayerPrefs.GetInt("LevelStatus" + LevelID) != 0) {


			RemorkConnection.RConnection.LiftButton.SetActive (false);
			LiftAnimation.SetBool ("Open", false);
			LiftSwitch = false;

			// Releases the brakes and closes the lift, so a level never starts with the Remork
			// held from an earlier lift use.
			RomorkWheelCollider_L.brakeTorque = 0;
			RomorkWheelCollider_R.brakeTorque = 0;

            PlayerCamera.SetActive(true);
			
			RemorkPark.RP.parking = false;
			CarCollider.fail = false;
			
			CurrentCarUpdate ();
			rbCar = CurrentCar.GetComponent<Rigidbody>();
			// Turns physics back on after FreezeCars or CurrentCarUpdate made these bodies
			// kinematic.
			rbCar.isKinematic = false;
			rbRomork = Remork.GetComponent<Rigidbody>();
			rbRomork.isKinematic = false;

			RemorkConnection.RConnection.ResetRomork ();



			MenuManager.MM.OpenLoadingScreen();
			MenuManager.MM.CloseSuccessScreen();
			MenuManager.MM.CloseFailScreen();
			MenuManager.MM.CloseTimeOutScreen();
					
			RemorkPark.RP.ParkControlComplete = false;

			StopAllSounds ();
			// Stops and then replays the car and forest sounds, restarting them from a known
			// state.
			PlayAllSounds();

			Time.timeScale = 1;

			// OpenInGameMenu is a toggle, so while inGameMenu is true this call closes the menu
			// and restores the time scale.
			if (InGameMenuObject.activeSelf == true) {
					OpenInGameMenu();
			}

			RemorkConnection.RConnection.WaitMessage ();
			RemorkConnection.RConnection.TerminateRemorkConnection ();

            // The old level, park, arrow and trailer-arrow objects are destroyed before new ones
            // are made, so none pile up.
            if (currentLevelPrefab != null) //Eski levelin varlığını kontrol ediyor, varsa silip tekrar oluşturuyor.
            {
				Destroy (currentLevelPrefab);
			}
            if (currentParkPrefab != null)
            {
				Destroy (currentParkPrefab);
			}
			if (currentArrowPrefab != null) {
				Destroy (currentArrowPrefab);
			}
			if (remorkArrowPrefab != null) {
				Destroy (remorkArrowPrefab);
			}	
			
			// LevelPrefs needs an entry for LevelID, and each level prefab needs
			// Positions/ParkPosition, Positions/CarPosition and Positions/RemorkPosition children,
			// because the lookups below are used directly.
			currentLevelPrefab = Instantiate(LevelPrefs[LevelID], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

			ParkPosition = currentLevelPrefab.transform.Find("Positions/ParkPosition");

			// Found by name because Unity adds "(Clone)" to instance names; only an instance of a
			// prefab named LevelStatic3 matches.
			OldStaticGameObject = GameObject.Find ("LevelStatic3(Clone)");
			if (OldStaticGameObject != null) {
				Destroy (OldStaticGameObject);
			}

			StaticLevel = Instantiate (StaticLevelPrefab, new Vector3 (0, 0, 0), currentLevelPrefab.transform.rotation) as GameObject;
			
			currentParkPrefab = Instantiate(ParkPrefab, ParkPosition.position, ParkPosition.rotation) as GameObject;
			currentArrowPrefab = Instantiate(ArrowPrefab, ParkPosition.position, ParkPosition.rotation) as GameObject;
			
			carPosition = currentLevelPrefab.transform.Find("Positions/CarPosition");
			remorkPosition = currentLevelPrefab.transform.Find("Positions/RemorkPosition");
			
			Remork.transform.position = remorkPosition.position;
			
			Remork.transform.rotation = remorkPosition.rotation;
			

			//Romork Load

			OldRomorkLoads = GameObject.Find ("RomorkLoads(Clone)");
			if (OldRomorkLoads != null) {
				Destroy (OldRomorkLoads);
			}

			// Places a second arrow at romorkCenterTransform and keeps it in remorkArrowPrefab, so
			// the next load can destroy it.
			remorkArrowPrefab = Instantiate(ArrowPrefab, romorkCenterTransform.position, romorkCenterTransform.rotation) as GameObject;
			
			// Clears velocities after the move, so neither body carries motion from the previous
			// level.
			Remork.GetComponent<Rigidbody>().velocity = Vector3.zero;
			Remork.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			
			CurrentCar.transform.position = carPosition.position;
			CurrentCar.transform.rotation = carPosition.rotation;
			
			CurrentCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
			CurrentCar.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			

			// Refreshes the camera target for the new CurrentCar, then places the camera at view 1
			// of CameraPositions.
			SmoothFollow.SF.TargetUpdate();
            DefaultCameraView();
			CameraModeSelect(1);
			
			inGame = true;
			Time.timeScale = 1;
			
			PlayerPrefs.SetInt ("LastLevel", LevelID);
			
			MenuManager.MM.UpdateLevelInfo();
			MenuManager.MM.UpdateControlSettingsIcon();
			RemorkPark.RP.UpdateObjects ();
			
			
			UpdateLevelTime();
			
			MenuManager.MM.UpdateCoinText();
			
			ArrowGuide.ParkPosition = currentParkPrefab.transform;

			// Re-arms the single extra-time offer for this level.
			timeoutCount = 1;



		} else {
			PlaySFX (2);
		}
	}
	
	/// <summary>
	/// Uses remorkPosition's rotation, so LoadLevel must have set remorkPosition first.
	/// </summary>
	public void LoadRomorkLoads(){
	
		CurrentRomorkLoad = Instantiate (RomorkLoad, RomorkLoadPosition.position, remorkPosition.rotation) as GameObject;

		Debug.Log ("Loaded");

	}

	/// <summary>
	/// Clears every load slot, then shows the first slot from LevelID 5 on.
	/// </summary>
	public void AddRomrkLoad(){
	
		DeactivateAllRomorkLoads ();
		

		if (LevelID >= 5) {
			RomorkLoads[0].SetActive(true);
		}
	}

	/// <summary>
	/// Each slot in RomorkLoads must be assigned.
	/// </summary>
	public void DeactivateAllRomorkLoads(){
		foreach(GameObject load in RomorkLoads) load.SetActive(false);
		}
	
	private void ActivateHUD(){

	}


	void Update () {

		// Converts the car body's speed from m/s to km/h by multiplying by 3.6.
		CarSpeed = CurrentCar.GetComponent<Rigidbody> ().velocity.magnitude * 3.6f;

		// Runs one counting tick per calculateFrequency seconds, and only while inGame; the next
		// tick time is set only when a tick runs.
		if(Time.time > nextCalculation)
		{
			if (inGame == true){

				nextCalculation = Time.time + calculateFrequency;

				// Worked example: at 36 km/h each tick adds 36*0.000277 = 0.009972, which FuelLost
				// scales by 100 to move the bar about 1 unit.
				DistanceMeter += CarSpeed*0.000277f;

				FuelLost ();
			
				// Time and the ad counter stop while success, parking or crash is set, but
				// distance and fuel keep counting.
				if (inGame == true && MenuManager.MM.success == false && RemorkPark.RP.parking == false  && MenuManager.MM.crash == false) {

					adTimer +=1;
					currentLevelTime -= 1;
				
					txt_LevelTime.text = currentLevelTime.ToString("0");
					// Worked example: a LevelFinishTimes entry of 60 with 45 left gives a fill of
					// 0.75.
					img_LevelTime.fillAmount = currentLevelTime/(LevelFinishTimes [LevelID]);

					if (adTimer >= 10 && AdRequestSwitch == true) {
                        AdvertiseCamera.SendMessage ("DestroyInterstitial");
                        AdvertiseCamera.SendMessage ("RequestInterstitial");
                        AdRequestSwitch = false;
					}


					if (currentLevelTime <= 0 ){

						// At zero, the extra-time screen is offered once per level, and only while
						// ParkDistance is at most 100 and the Remork is connected; any other case
						// opens the time-fail screen.
						if (RemorkPark.RP.ParkDistance <= 100 && timeoutCount == 1 && RemorkConnection.RConnection.connection == true){

							timeoutCount = 0;
							MenuManager.MM.OpenTimeOutScreen();

						} else {

							MenuManager.MM.OpenTimeFail ();
						}
					}
				}
			}
		}

		// K resets progress and clears "OneTime", so the next Start runs the first-launch setup
		// again.
		if (Input.GetKeyDown (KeyCode.K)) {
			ClearLevelStatus();
			PlayerPrefs.SetInt("OneTime", 0);
			PlayerPrefs.SetInt ("LastLevel", 1);
		}

		if (Input.GetKeyDown (KeyCode.J)) {
			FuelFill();
		}

		// Y sets DistanceMeter to 500, which by the FuelLost formula moves the bar 50000 units and
		// empties the fuel on the next tick.
		if (Input.GetKeyDown (KeyCode.Y)) {
			DistanceMeter = 500;
		}

		if (Input.GetKeyDown (KeyCode.M)) {
            OpenGoogleAds ();
		}

		if (Input.GetKeyDown (KeyCode.U)) {
			UnlockAllLevels ();
		}

		// The arrow keys cycle the car through StartPositions, wrapping at either end.
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			i += 1;
			if (i >= StartPositions.Length){
				i = 0;
			}
			CurrentCar.transform.position = StartPositions[i].position;
			CurrentCar.transform.rotation = StartPositions[i].rotation;
			
		}
		
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			i -= 1;
			if (i < 0){
				i = StartPositions.Length -1;
			}
			CurrentCar.transform.position = StartPositions[i].position;
			CurrentCar.transform.rotation = StartPositions[i].rotation;
		}

	}

	/// <summary>
	/// Chooses the default view when the Remork is connected, and the top view otherwise.
	/// </summary>
	private void CameraSelect(){
		
        if (RemorkConnection.RConnection.connection == true) {
            DefaultCameraView();
        } else {
            TopCamera();

        }
	}

	private void CameraModeSelect(int cameraViewIndex){
		
		PlayerCamera.transform.position = CameraPositions[cameraViewIndex].position;
		PlayerCamera.transform.rotation = CameraPositions[cameraViewIndex].rotation; 
	}

	/// <summary>
	/// Worked example with four positions: index 3 goes to 4, which wraps to 0 for the default
	/// view; indices above 3 change nothing. With two positions, only the default and top views are
	/// reached.
	/// </summary>
	public void CameraModeSwitch(){
		
		if (CameraModIndex < CameraPositions.Length) {
			CameraModIndex = CameraModIndex + 1;
		}

		if (CameraModIndex > CameraPositions.Length - 1) {
			CameraModIndex = 0;
		}

		if (CameraModIndex == 0) {
			DefaultCameraView ();
		}

        if (CameraModIndex == 1) {
            SmoothFollow.SF.TopCamera();
		}
		
		if (CameraModIndex == 2) {
            SmoothFollow.SF.InsideCamera();
		}
		
		if (CameraModIndex == 3) {
            SmoothFollow.SF.LongCamera();
		}
	}

	/// <summary>
	/// Resets the cycle to 0, so the next switch goes to the top view.
	/// </summary>
	public void DefaultCameraView (){

        CameraModIndex = 0;
		
		if (RemorkConnection.RConnection.connection == false) {
			SmoothFollow.SF.TractorCamera();
		} else {
            SmoothFollow.SF.TractorConnectedCamera();
			
		}
	
	}
		
	
	public void TopCamera(){
		SmoothFollow.SF.TopCamera();
	}

	public void OpenUnityAds(){

		UnityAdsObject.SendMessage ("ShowRewardedAd");

	}

	/// <summary>
	/// Credits 30 coins as soon as the ad message is sent.
	/// </summary>
	public void WatchUnityAds(){

		UnityAdsObject.SendMessage ("ShowRewardedAd");

		TotalCoin = PlayerPrefs.GetInt ("playerCoin");
		PlayerPrefs.SetInt ("playerCoin", TotalCoin+30);
		MenuManager.MM.UpdateCurrentCoinText();
		
		
	}

    /// <summary>
    /// Shows an ad only once adTimer reaches 60; showing one resets the counter and lets Update
    /// request the next ad.
    /// </summary>
    public void OpenGoogleAds()
    {
        if (adTimer >= 60)
        {
            AdvertiseCamera.SendMessage("ShowInterstitial");
            adTimer = 0;
            AdRequestSwitch = true;
        }
    }

    /// <summary>
    /// Applies the same reset as OpenGoogleAds, without the 60-tick gate.
    /// </summary>
    public void OpenGoogleAdsWithoutTimer()
    {
        AdvertiseCamera.SendMessage("ShowInterstitial");
        adTimer = 0;
        AdRequestSwitch = true;

    }

	/// <summary>
	/// When the menu is closed, this checks for an ad, opens the menu, and pauses time and sounds;
	/// when it is open, CloseInGameMenu closes it.
	/// </summary>
	public void OpenInGameMenu (){

		if (inGameMenu == false) {
            OpenGoogleAds();
			InGameMenuObject.SetActive (true);
			inGameMenu = true;
			Time.timeScale = 0;
			StopAllSounds();
		} else {
			CloseInGameMenu ();
		}

	}

	public void CloseInGameMenu (){

		InGameMenuObject.SetActive (false);
		inGameMenu = false;
		Time.timeScale = 1;
		PlayAllSounds();
	}

	/// <summary>
	/// Sends both messages to the active car only, so CurrentCar must already be set by
	/// CurrentCarUpdate.
	/// </summary>
	public void StopAllSounds (){
	
		CurrentCar.SendMessage ("StopAll");
		CurrentCar.SendMessage ("StopSound");
		ForestSoundFX.SetActive (false);
	
	}

	public void PlayAllSounds (){
		
		CurrentCar.SendMessage ("PlayAll");
		CurrentCar.SendMessage ("StartSound");
		ForestSoundFX.SetActive (true);

	}


	public void InstantiateLoadObjects (){

		Instantiate (testCubes, testCubeSpawnPoint.position, testCubeSpawnPoint.rotation);

	}

	/// <summary>
	/// Each call flips the lift. While it is open, both Remork wheel colliders get brake torque
	/// 1000, and closing sets them back to 0.
	/// </summary>
	public void OpenLift (){
	

		LiftSwitch = !LiftSwitch;
		
		LiftAnimation.SetBool ("Open", LiftSwitch);

		AudioSource currentSFX = GetComponent<AudioSource> ();

		if (LiftSwitch == true) {
			currentSFX.clip = liftSoundFX;
			currentSFX.Play();

			RomorkWheelCollider_L.brakeTorque = 1000;
			RomorkWheelCollider_R.brakeTorque = 1000;

		} else {
			currentSFX.clip = liftSoundClose;
			currentSFX.Play();

			RomorkWheelCollider_L.brakeTorque = 0;
			RomorkWheelCollider_R.brakeTorque = 0;
		}
	

	}

	/// <summary>
	/// Stops both bodies from moving under physics; LoadLevel makes them non-kinematic again.
	/// </summary>
	public void FreezeCars () {

		rbCar = CurrentCar.GetComponent<Rigidbody>();
		rbCar.isKinematic = true;
		rbRomork = Remork.GetComponent<Rigidbody>();
		rbRomork.isKinematic = true;

	}

	/// <summary>
	/// Uses the same AudioSource as PlaySFX, replacing whatever clip it was playing.
	/// </summary>
	public void PlayAmbienceSound(){
		
		AudioSource currentSFX = GetComponent<AudioSource> ();
		currentSFX.clip = AmbienceSFX;
		currentSFX.Play();


	}



}
