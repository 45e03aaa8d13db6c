/*
 * Runs the main menu and the in-game overlay screens: the two-page garage and level-select menu,
 * the settings toggles, and the fail, time-out, success and rate-us screens. It shares state with
 * the GameManager.GM singleton (camera, current car, level ID, ad timer, earned coins) and keeps
 * settings and progress in PlayerPrefs under keys such as "playerCoin", "LevelStatus"+n,
 * "LastLevel", "ControlSettingsIcon" and "AudioSettingsIcon". Awake returns the menu to page 0,
 * and Start loads the saved settings, level sprites and coin text. On success, OpenSuccessScreen
 * saves the level status through GameManager and sets the displayed total back by the earned
 * coins; after a two-second wait, Update and CoinAnim count it up one coin at a time until the
 * buttons reappear. The fail screens freeze the cars, and WaitForAds shows the fail buttons again
 * after an ad.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;


/// <summary>
/// Needs an AudioSource on the same GameObject, because PlaySFX, NextPage, PreviousPage and
/// PlaySoundFX fetch it with GetComponent on every call.
/// </summary>
public class MenuManager : MonoBehaviour
{

    /*
        MenuManager Singleton Instance
    */
    public static MenuManager MM;

    /*
        Languages for Localization.
    */
    Lang LMan;

    /*
        GameObjects and Scripts.
    */
    public GameObject GameHUD, GameManagerObject;
    public GameObject MenuUI;
    public GameObject inGameMenu;
    public GameObject successMenu;
    public Text txt_LevelIDSuccessful;
    public GameObject failScreen;
    public Text txt_FailScreenDescription;
    public GameObject timeOutScreen;
    public GameObject buyExtraTimeTransparent;
    public GameObject buyExtraTimeDefault;
    public Transform levelSelectPage;
    public RectTransform levels;
    public GameObject SettingsPage;
    /// <summary>
    /// Read from the "LastLevel" key; UpdateLevelSprites uses it to choose the scroll offset of the
    /// level strip, and PlayButton starts that level.
    /// </summary>
    public int lastLevel;
    public bool lastLevelFound=false;
    public Text txt_LevelInfo;
    public GameObject LevelInfoAnimation;
    public GameObject CoinAnimation;
    /// <summary>
    /// Awake activates Pages[homePage], but it sets pageIndex to 0 separately, so PageUpdate always
    /// sets up the controls for page 0.
    /// </summary>
    public int homePage=0;

    /*
        Page Index for selecting first page.
    */
    public int pageIndex=0;
    
    public GameObject txt_GaragePageTitle;
    public GameObject txt_LevelPageTitle;

    public GameObject txt_FooterDescription_Garage;
    public GameObject txt_FooterDescription_Level;
    /// <summary>
    /// PageUpdate handles only index 0 (garage) and 1 (level select), and NextPage and PreviousPage
    /// keep pageIndex within 0..Length-1.
    /// </summary>
    public GameObject[] Pages = new GameObject[2];
    /// <summary>
    /// NextCar and PreviousCar first deactivate every model and then activate only the one at
    /// carIndex.
    /// </summary>
    public GameObject[] GarageCarModels = new GameObject[2];
    public GameObject levelSelect;

    /*
        Audio clip for changing car sound effect.
    */
    public AudioClip[] playSFX = new AudioClip[2];
    public AudioClip nextPageSFX;
    public AudioClip changeCarSFX;
    public AudioClip successSFX;

    /*
        LevelButton sprite name for displaying correct level status.
    */
    public Sprite[] LevelButtonSprites;
    
    public GameObject GarageArrows;
    public GameObject LockImage;
    public Text txt_CurrentCoin;
    /// <summary>
    /// Index into GarageCarModels; FooterDescriptionCheck has text only for 0 and 1.
    /// </summary>
    public int carIndex = 0;

    public Transform carInstantiatePosition;

    /*
        Next and Previous Page Buttons.
    */
    public GameObject PreviousPageButton, nextButton, playButton;

    /*
        Level Statuses Sprite
    */
    public Sprite[] LevelStatusSprites = new Sprite[5];

    /*
        Icons for control settings.
    */
    public Sprite[] ControlSettingsIcons = new Sprite[4];
    public Text speedText;

    /*
        Settings in the Main Menu, Control Type, Audio Type etc.
    */
    public Button ControlSettingsButton;
    /// <summary>
    /// Cycles 0→1→2→0 and is saved under "ControlSettingsIcon"; the car messages are not in the
    /// same order: 0 sends Type2, 1 sends Type1 and 2 sends Type3.
    /// </summary>
    public int ControlType = 0;

    /*
        Audio Settings SFX
    */
    public Button AudioSettingsButton;
    /// <summary>
    /// Ranges over 0..5, and each step adds 0.2 to AudioListener.volume; for example, 3 gives 0.6.
    /// </summary>
    public int AudioType = 0;
    public Sprite[] AudioSettingsIcons = new Sprite[2];

    /*
        Language Settings.
    */
    public Button LanguageSettingsButton;
    /// <summary>
    /// Toggles between 0 and 1 and changes only the icon; it is not written to PlayerPrefs.
    /// </summary>
    public int LanguageType = 0;
    public Sprite[] LanguageSettingsIcons = new Sprite[2];
    public Text txt_TotalCoinBar;
    public Text txt_TotalCoinSuccess;
    public Text txt_EarnedCoin;

    /*
        TotalCoin in Player
    */
    public int TotalCoin;

    /*
        Total Coin Earned After Level Success
    */
    public float nextCoinAnim = 0f;
    /// <summary>
    /// Seconds between coin increments in Update. For example, with 10 earned coins the first coin
    /// is added when the 2-second wait ends, often a second on the next frame, and the remaining
    /// eight at 2-second intervals, about 18 seconds in all.
    /// </summary>
    public float CoinAnimFreq = 2f;
    /// <summary>
    /// Coins still to be counted; set from GameManager.GM.EarnedCoin and decreased by one in each
    /// CoinAnim call.
    /// </summary>
    public int coinAnimLoop;
    public bool success=false;
    /// <summary>
    /// Gate for the counting in Update; WaitForSecond sets it after its delay, and
    /// CloseSuccessScreen clears it.
    /// </summary>
    public bool coinAnim=false;
    public float LastFrame;
    public float deltaTime;



    /*
        Worker Information in Tutorial Screen
    */
    public Sprite[] WorkerModes = new Sprite[6];
    public GameObject TutorialScreen;
    public Button TutorialNextButton;
    public Image WorkerImage;
    public Text TutorialDescription;
    public Sprite[] TutIcons = new Sprite[5];
    public GameObject TutDescriptionImage;

    /*
        Pages for Tutorial SCreen
    */
    public int TutorialPageIndex = 0;

    /*
        Success Screen Information
    */
    public GameObject txt_parkingTime;
    public float nextCalculation = 0f;
    public bool parking = false;
    public int lastParkingTime = 0;
    public GameObject successScreenNextButton;
    public GameObject successScreenRetryButton;
    public GameObject successScreenMenuButton;

    /*
        Fail Screen Information
    */
    public bool menuFlag = false;
    public GameObject failScreenTimeIcon;
    public GameObject failScreenCrashIcon;
    public GameObject failScreenLoadIcon;
    public GameObject resumeScreen;
    public GameObject FailScreenMenuButton;
    public GameObject FailScreenRetryButton;
    /// <summary>
    /// OpenFailScreen sets this for every failure type, not only crashes.
    /// </summary>
    public bool crash=false;

    /*
        FlatRate
    */
    public GameObject RateUsScreen;
    /// <summary>
    /// Shown according to GameManager.GM.tempLevelStatus: 1, 2 or 3 stars.
    /// </summary>
    public GameObject [] Stars = new GameObject[3];
    /// <summary>
    /// Receives the "Processing" message from WaitForAds when no interstitial ad is due.
    /// </summary>
    public GameObject AdMatrisObject;

    /*
        MenuManager Awake Function for Singleton Instance
    */
    void Awake()
        {
            // When a second instance wakes, it is destroyed and MM keeps the first.
            if (MM != null)
            {
                // Destroy(this) removes only this component and takes effect at the end of the
                // frame, so the rest of Awake still runs for this instance.
                Destroy(this);
            }
            else
            {
                MM = this;
            }
            // Hides every page and the success menu before showing the home page, so only one page
            // is visible; PageUpdate then matches the buttons and titles to pageIndex 0.
            CloseAllWindows();
            GameHUD.SetActive(false);
            Pages[homePage].SetActive(true);
            pageIndex = 0;
            PageUpdate();
            // SendMessage calls a StopAllSounds method on any component of that object, and Unity
            // logs an error if no component has one.
            GameManagerObject.SendMessage("StopAllSounds");
            carIndex = 0;
            // Sets the garage footer text for car 0, the car carIndex was just reset to.
            FooterDescriptionCheck();
    }

    /*
        Functions be called at the start of the game.
    */
    void Start()
    {

        /*
            Disable GM Camera for showing menu scene.
        */
        GameManager.GM.PlayerCamera.SetActive(false);

        /*
            First plus in Garage Screen for showing total coin in Player Prefs.
        */

        txt_CurrentCoin.text = PlayerPrefs.GetInt("playerCoin").ToString();

        /*
            Creating A Sprite Array for Using in Sequence Function 'UpdateLevelSprites();'
        */
        LevelButtonSprites = new Sprite[levelSelectPage.childCount];
        
        /*
            Load Level Statuses through comparing level statuses index and status sprites for level completion.
        */
        UpdateLevelSprites();

        /*
            Sprite Loading According To Saving Player Prefs.
        */
        ControlType = PlayerPrefs.GetInt("ControlSettingsIcon");
        // PlayerPrefs.GetInt returns 0 for a missing key, so on first launch ControlType and
        // AudioType are both 0, which sets the volume to 0 below.
        AudioType = PlayerPrefs.GetInt("AudioSettingsIcon");
        

        /*
            Same With Above.
        */
        UpdateControlSettingsIcon();
        // UpdateControlSettingsIcon sends a message to GameManager.GM.CurrentCar, so it depends on
        // GameManager.GM and its current car already being set when Start runs.
        UpdateAudioSettingsIcon();
        UpdateCoinText();
        
        // The menu opens on the garage page, where the car arrows are needed.
        GarageArrows.SetActive(true);

        // Writes 1 under "Car1" on every start, before any garage interaction.
        PlayerPrefs.SetInt("Car1", 1);

        // Page 0 is shown first, so there is no previous page to go to.
        PreviousPageButton.SetActive(false);
        UpdateCurrentCoinText();
        // Makes the GameManager.GM.rbRomork rigidbody kinematic, so physics does not move it while
        // the menu is up; OpenMenu does the same on return.
        GameManager.GM.rbRomork.isKinematic=true;

    }

    /*
        SceneManager functions be called for showing 'Menu Scene'' in Game.
        'FreezeCars();' function causes colliders be disabled for pause money coming .
    */

    public void OpenTimeFail()
    {
        GameManager.GM.FreezeCars();
        txt_FailScreenDescription.text = "TIME IS OVER!";
        failScreenTimeIcon.SetActive(true);
        failScreenCrashIcon.SetActive(false);
        failScreenLoadIcon.SetActive(false);
        // Only the time failure pauses time; the crash and cargo failures keep the game running
        // under their screen.
        Time.timeScale=0;
        OpenFailScreen();
    }
    public void OpenCrashFail()
    {
        GameManager.GM.FreezeCars();
        txt_FailScreenDescription.text = "CRASH!";
        failScreenCrashIcon.SetActive(true);
        failScreenTimeIcon.SetActive(false);
        failScreenLoadIcon.SetActive(false);
        // The menu and retry buttons stay hidden until WaitForAds turns them back on.
        FailScreenMenuButton.SetActive(false);
        FailScreenRetryButton.SetActive(false);
        OpenFailScreen();
    }
    public void OpenLoadFail()
    {
        GameManager.GM.FreezeCars();
        txt_FailScreenDescription.text = "CARGO DAMAGED!";
        failScreenCrashIcon.SetActive(false);
        failScreenTimeIcon.SetActive(false);
        failScreenLoadIcon.SetActive(true);
        FailScreenMenuButton.SetActive(false);
        FailScreenRetryButton.SetActive(false);
        OpenFailScreen();
    }

    /// <summary>
    /// Started by name from OpenFailScreen; both branches end by showing the menu and retry buttons
    /// again.
    /// </summary>
    IEnumerator WaitForAds()
    {
        // More than 60 on the ad timer means an interstitial is due; the two-second delay uses
        // real time, so it also finishes while a time failure has paused the game.
        if (GameManager.GM.adTimer > 60)
        {
            yield return new WaitForSecondsRealtime(2);
            GameManager.GM.OpenGoogleAds();
            FailScreenMenuButton.SetActive(true);
            FailScreenRetryButton.SetActive(true);
        }
        else
        {
            // When no interstitial is due, the ad object is asked to run "Processing" and the
            // buttons return at once, with no wait.
            AdMatrisObject.gameObject.SendMessage("Processing");
            FailScreenMenuButton.SetActive(true);
            FailScreenRetryButton.SetActive(true);
        }
        
        
    }
    public void OpenFailScreen()
    {
        // Set before the coroutine starts, for any failure type.
        crash = true;
        // Started with a string name, so StopCoroutine("WaitForAds") can cancel it before the
        // buttons are shown again.
        StartCoroutine("WaitForAds");
        failScreen.SetActive(true);
        GameManagerObject.SendMessage("StopAllSounds");

    }
    public void OpenTimeOutScreen()
    {
        /*
            Show 'time out' screen when time is over.
            If player's coin is less than 50, the payment image for extra time is transparent.
            Else, payment for waiting extra time is shown in screen.
        */
        if (PlayerPrefs.GetInt("playerCoin") < 50)
        {
            buyExtraTimeTransparent.SetActive(true);
            buyExtraTimeDefault.SetActive(false);
        }
        else
        {
            buyExtraTimeDefault.SetActive(true);
            buyExtraTimeTransparent.SetActive(false);
        }

        timeOutScreen.SetActive(true);
        GameManager.GM.StopAllSounds();
        // Time stays frozen until CloseTimeOutScreen sets the scale back to 1; OpenMenu also
        // reaches that through CloseTimeOutScreen.
        Time.timeScale = 0;
    }
    public void CloseTimeOutScreen(){
        timeOutScreen.SetActive(false);
        GameManager.GM.PlayAllSounds();
        Time.timeScale = 1;
        }
    public void CloseFailScreen(){
        failScreen.SetActive(false);
        // Restores the time scale after every failure type, including crash and cargo failures,
        // which never paused it.
        Time.timeScale = 1;
        }
    /// <summary>
    /// Child 0 of levelSelectPage is skipped; child i takes key "LevelStatus"+i, whose saved value
    /// indexes LevelStatusSprites, so every stored status must be a valid index into that array.
    /// </summary>
    public void UpdateLevelSprites()
    {


        /*
            Create a loop that group up current statuses into 'sprite array' that has been set before for 
            updating level statuses when opening game.
        */

        for (int i = 1; i < levelSelectPage.childCount; i++)
        {
            if (i != 60 /* 60 mean school level don't have status*/)
            {
                // For example, if child 7 has "LevelStatus7" = 3, it gets LevelStatusSprites[3]; a
                // level with no saved status reads 0 and gets the first sprite.
                levelSelectPage.GetChild(i).gameObject.GetComponent<Image>().sprite = LevelStatusSprites[PlayerPrefs.GetInt("LevelStatus" + i)];
            }
        }
        /*
        Load Last Played Level for structured camera positions that can be controlled the level select panel.
        */
        lastLevel = PlayerPrefs.GetInt("LastLevel");

        /*
            Calculation for moving line for showing last played level
        */
        if (lastLevel >= 0 && lastLevel <= 9)
        {
            // Each block of ten levels moves both edges left by about 2040 units, which keeps the
            // strip's width nearly constant; for example, lastLevel 23 gives -4070 and 7730.
            // Values below 0 or above 59 match no block, and the offsets keep their previous
            // values.
            levels.offsetMin = new Vector2(0, levels.offsetMin.y);
            levels.offsetMax = new Vector2(11820, levels.offsetMax.y);
        }
        if (lastLevel >= 10 && lastLevel <= 19)
        {
            levels.offsetMin = new Vector2(-2030, levels.offsetMin.y);
            levels.offsetMax = new Vector2(9790, levels.offsetMax.y);
        }
        if (lastLevel >= 20 && lastLevel <= 29)
        {
            levels.offsetMin = new Vector2(-4070, levels.offsetMin.y);
            levels.offsetMax = new Vector2(7730, levels.offsetMax.y);
        }


        if (lastLevel >= 30 && lastLevel <= 39)
        {
            levels.offsetMin = new Vector2(-6110, levels.offsetMin.y);
            levels.offsetMax = new Vector2(5710, levels.offsetMax.y);
        }
        if (lastLevel >= 40 && lastLevel <= 49)
        {
            levels.offsetMin = new Vector2(-8150, levels.offsetMin.y);
            levels.offsetMax = new Vector2(3670, levels.offsetMax.y);
        }
        if (lastLevel >= 50 && lastLevel <= 59)
        {
            levels.offsetMin = new Vector2(-10190, levels.offsetMin.y);
            levels.offsetMax = new Vector2(1630, levels.offsetMax.y);
        }
        
    }
    public void PlayButton()
    {
        
        // Always starts the saved last level, whatever level-select page is showing.
        lastLevel = PlayerPrefs.GetInt("LastLevel");
        GameManager.GM.LevelID = PlayerPrefs.GetInt("LastLevel");
        // GameManager.GM.LoadLevel uses the LevelID set on the line above, so these two lines must
        // stay in this order.
        GameManager.GM.LoadLevel();
    }
    public void CloseSuccessScreenButtons()
    {
        successScreenNextButton.SetActive(false);
        successScreenRetryButton.SetActive(false);
        successScreenMenuButton.SetActive(false);
        // Resetting the Animator's "Start" bool lets OpenSuccessScreenButtons set it true again
        // and replay the animation.
        successScreenNextButton.GetComponent<Animator>().SetBool("Start", false);
    }
    public void OpenSuccessScreenButtons()
    {
        successScreenNextButton.SetActive(true);
        successScreenMenuButton.SetActive(true);
        successScreenRetryButton.SetActive(true);
        successScreenNextButton.GetComponent<Animator>().SetBool("Start",true);
        // This class uses PlaySFX indices up to 9, so the playSFX array set in the Inspector needs
        // at least ten clips.
        PlaySFX(7);
    }
    public void OpenSuccessScreen()
    {
        // When the fail screen is already open, a success that follows is ignored, so a failure
        // wins.
        if (failScreen.activeSelf == false)
        {

            // The rating prompt appears once level 5 has a nonzero saved status, unless "DontAsk"
            // or "Rated" is 1. Its zero time scale also pauses the two-second wait and the coin
            // counting until the prompt closes.
            if (PlayerPrefs.GetInt("LevelStatus" + 5) != 0 && PlayerPrefs.GetInt("DontAsk") != 1 && PlayerPrefs.GetInt("Rated")!=1)
            {
                OpenRateUsScreen();
            }


            PlaySFX(2);
            // Here the ad opens on every success, without the adTimer check that OpenMenu and
            // WaitForAds make.
            GameManager.GM.OpenGoogleAdsWithoutTimer();

            /*
                Open Success Screen
            */
            successMenu.SetActive(true);

            

            /*
                Stop the joystick control.
                Call freeze car function for disabling collider
            */
            GameManagerObject.SendMessage("StopAllSounds");
            GameManager.GM.FreezeCars();

            /*
                record level status function be called for calculation level statuses and updating level statuses text sprites
            */
            GameManagerObject.SendMessage("SaveLevelStatus");

            // The buttons stay hidden until CoinAnim has counted every earned coin.
            CloseSuccessScreenButtons();
            success = true;

            /*
                Update Total Coin Bar
            */
            txt_EarnedCoin.text = " ";
            // WaitForSecond uses scaled time, so a paused game holds back the start of the coin
            // count.
            StartCoroutine("WaitForSecond");

            /*
                Update Level ıd Text on Success Screen
            */

            lastLevelFound = false;
            txt_LevelIDSuccessful.text = "LEVEL " + GameManager.GM.LevelID + " SUCCESSFUL";

            /*
                Show stars according to the level status
            */
            if (GameManager.GM.tempLevelStatus == 3)
            {
                // Any tempLevelStatus other than 1, 2 or 3 leaves the stars as the last success
                // left them.
                Stars[0].SetActive(true);
                Stars[1].SetActive(true);
                Stars[2].SetActive(true);
            }
            if (GameManager.GM.tempLevelStatus == 2)
            {
                Stars[0].SetActive(true);
                Stars[1].SetActive(true);
                Stars[2].SetActive(false);
            }
            if (GameManager.GM.tempLevelStatus == 1)
            {
                Stars[0].SetActive(true);
                Stars[1].SetActive(false);
                Stars[2].SetActive(false);
            }

            // The display starts at the stored coins minus EarnedCoin and counts back up to the
            // stored total; for example, a stored 130 with 20 earned starts at 110.
            // SaveLevelStatus, sent above, has already run, because SendMessage is synchronous.
            UpdateCoinAnimation();

        }
    }

    public void CloseSuccessScreen()
    {

            /*
                Close Success Screen
            */
            successMenu.SetActive(false);
            // Clearing coinAnim stops the counting in Update even if coins remain; coinAnimLoop
            // keeps whatever was left.
            Time.timeScale = 1;
            success = false;
            coinAnim = false;
    
    }

    public void PlaySFX(int soundIndex)
    {
        // All sound effects share this one AudioSource, so each call replaces and restarts the
        // clip that was playing.
        AudioSource SFX = GetComponent<AudioSource>();
        SFX.clip = playSFX[soundIndex];
        SFX.Play();
    }

    public void OpenSettingsPage()
    {
        // Acts as a toggle; when closing, CloseSettingsPage plays clip 1, and the PlaySFX(0) below
        // at once replaces it on the shared source.
        if (SettingsPage.activeSelf == true)
        {
            CloseSettingsPage();
        }
        else
        {
            SettingsPage.SetActive(true);
        }
        PlaySFX(0);
    }

    public void CloseSettingsPage()
    {
        SettingsPage.SetActive(false);
        PlaySFX(1);
    }

    public void ChangeControlSettings()
    {
        // Wraps after 2, so three control types are cycled.
        if (ControlType < 2)
            ControlType = ControlType + 1;
        else
            ControlType = 0;

        UpdateControlSettingsIcon();
    }

    public void UpdateControlSettingsIcon()
    {

        

        // The click plays only while the settings page is open, so calls from Start, NextPage or
        // the car changes stay silent.
        if (SettingsPage.activeSelf==true)
        {
            PlaySFX(8);
        }

        ControlSettingsButton.image.overrideSprite = ControlSettingsIcons[ControlType];
        if (ControlType == 0)
        {
            // The message goes to whichever car is current, so after a car change this method is
            // called again to send the setting to the new car.
            GameManager.GM.CurrentCar.SendMessage("Type2");
        }
        if (ControlType == 1)
        {
            GameManager.GM.CurrentCar.SendMessage("Type1");
        }
        if (ControlType == 2)
        {
            GameManager.GM.CurrentCar.SendMessage("Type3");
        }
        // Saved on every update, including the calls from Start, NextPage and the car changes.
        PlayerPrefs.SetInt("ControlSettingsIcon", ControlType);
    }
    public void ChangeAudioSettings()
    {
        // Six steps, 0 to 5, then back to 0 (mute).
        if (AudioType < 5)
            AudioType = AudioType + 1;
        else
            AudioType = 0;

        UpdateAudioSettingsIcon();
    }

    public void UpdateAudioSettingsIcon()
    {
        if (SettingsPage.activeSelf == true)
        {
            PlaySFX(8);
        }

        // AudioSettingsIcons must hold a sprite for each value from 0 to 5.
        AudioSettingsButton.image.overrideSprite = AudioSettingsIcons[AudioType];
        if (AudioType == 0)
        { 
            AudioListener.volume = 0;
        }
        if (AudioType == 1)
        {
            AudioListener.volume = 0.2f;
        }
        if (AudioType == 2)
        {
            AudioListener.volume = 0.4f;
        }
        if (AudioType == 3)
        {
            AudioListener.volume = 0.6f;
        }
        if (AudioType == 4)
        {
            AudioListener.volume = 0.8f;
        }
        if (AudioType == 5)
        {
            AudioListener.volume = 1;
        }
        PlayerPrefs.SetInt("AudioSettingsIcon", AudioType);
    }

    public void ChangeLanguageSettings()
    {
        // Toggles between 0 and 1.
        if (LanguageType < 1)
            LanguageType = LanguageType + 1;
        else
            LanguageType = 0;

        UpdateLanguageSettingsIcon();
    }

    public void UpdateLanguageSettingsIcon()
    {
        LanguageSettingsButton.image.overrideSprite = LanguageSettingsIcons[LanguageType];
        
    }

    public void DefaultSettings()
    {
        // The defaults send Type1 to the car and set the volume to full (1.0); language goes back
        // to 0, which is not saved.
        ControlType = 1;
        AudioType = 5;
        LanguageType = 0;

        UpdateControlSettingsIcon();
        UpdateAudioSettingsIcon();
        UpdateLanguageSettingsIcon();


    }

    public void UpdateCurrentCoinText()
    {
        txt_CurrentCoin.text = PlayerPrefs.GetInt("playerCoin").ToString();



    }



    public void OpenMenu()
    {
        GameManager.GM.PlayerCamera.SetActive(false);
        UpdateCurrentCoinText();
        // The threshold here is 60 or more, while WaitForAds requires more than 60.
        if (GameManager.GM.adTimer >= 60)
        {
            GameManager.GM.OpenGoogleAds();
        }
        GameManager.GM.googleAnalytics.LogScreen("Menu Screen");
        // Clears the static fail flag on CarCollider, so the next run does not start out failed.
        CarCollider.fail = false;

        RemorkConnection.RConnection.RemorkHook.SetActive(false);
        // The RemorkConnection.RConnection hook is hidden and its connection ended before
        // returning to the menu.
        RemorkConnection.RConnection.TerminateRemorkConnection();

        UpdateLevelSprites();
        // Closing these screens also sets the time scale to 1 and calls PlayAllSounds, which
        // StopAllSounds below then silences.
        CloseTimeOutScreen();
        CloseFailScreen();
        GameManagerObject.SendMessage("CloseInGameMenu");
        CloseTimeOutScreen();

        GameManagerObject.SendMessage("StopAllSounds");
        GameManagerObject.SendMessage("FreezeCars");

        GameHUD.SetActive(false);
        MenuUI.SetActive(true);
        // CloseAllWindows hides every page, and OpenPage(0) then shows only the garage again.
        CloseAllWindows();
        
        pageIndex = 0;
        OpenPage(0);
        PageUpdate();
        GameManager.GM.inGame = false;
        GameManager.GM.rbRomork.isKinematic = true;

    }

    public void OpenLoadingScreen()
    {
        /*
            Close All Windows and activate the HUD.
        */

        CloseAllWindows();
        
        // Despite its name, ActivateHUDWithDelay runs at once; nothing is waited for.
        ActivateHUDWithDelay();

    }

    void ActivateHUDWithDelay()
    {
        MenuUI.SetActive(false);
        // GameManager's ActivateHUD runs before the HUD object itself is made visible.
        GameManagerObject.SendMessage("ActivateHUD");
        GameHUD.SetActive(true);
    }

    public void CheckMenuFlag()
    {
        // menuFlag follows MenuUI's own active flag at the moment this is called; it is not
        // updated otherwise.
        if (MenuUI.activeSelf)
        {
            menuFlag = true;
        }
        else
        {
            menuFlag = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

        /*
            Secret 'Free Money Option' For Testing The Game.
            It added 't' key for giving free money at the shop.
        */

        if (Input.GetKeyDown(KeyCode.T))
        {
            PlayerPrefs.SetInt("Car2",0);
            // Sets the coins to exactly 550 rather than adding to them, and resets "Car2" to 0.
            PlayerPrefs.SetInt("playerCoin", 550);

            TotalCoin = PlayerPrefs.GetInt("playerCoin");
            UpdateCurrentCoinText();
            LockImage.SetActive(true);
        }

        /*
            Animation the earned money after success screen.
            Coin animation update delay value is set as the 'CoinAnimFreq' which is set 2 as default.
            Earned money updated with coin animation and combine with the 'PlayerPrefs' value.
        */
        if (Time.time > nextCoinAnim&&coinAnimLoop>0&&coinAnim)
        {
            // Schedules the next coin CoinAnimFreq seconds from now; this is scaled time, so it
            // stops while timeScale is 0.
            nextCoinAnim = Time.time + CoinAnimFreq;
            CoinAnim();
        }

    }

    IEnumerator WaitForSecond()
    {
        yield return new WaitForSeconds(2);
        coinAnim = true;
        // The first coin is added right after the wait, without waiting for Update.
        CoinAnim();
    }

    /// <summary>
    /// Each call moves one coin from the "+n" label to both totals. For example, from 110 with 20
    /// left, it shows 111 and "+ 19".
    /// </summary>
    void CoinAnim()
    {
            TotalCoin = TotalCoin + 1;
            coinAnimLoop = coinAnimLoop - 1;
            txt_TotalCoinBar.text = TotalCoin.ToString();
            txt_TotalCoinSuccess.text = TotalCoin.ToString();
            txt_EarnedCoin.text = "+ " + coinAnimLoop.ToString();
        PlaySFX(4);

            // If EarnedCoin is 0, the single call from WaitForSecond still adds one to the
            // displayed total, takes the loop to -1 and shows the buttons.
            if (coinAnimLoop <= 0)
            {
                txt_EarnedCoin.text = string.Empty;
                OpenSuccessScreenButtons();
            }
        
    }

    public void UpdateCoinAnimation()
    {
        // The total is read here and then lowered by the earned amount, so the count in CoinAnim
        // ends back at the stored value.
        TotalCoin = PlayerPrefs.GetInt("playerCoin");
        coinAnimLoop = GameManager.GM.EarnedCoin;
        TotalCoin = TotalCoin - coinAnimLoop;
        txt_TotalCoinBar.text = TotalCoin.ToString();
        txt_TotalCoinSuccess.text = TotalCoin.ToString();
    }
    public void UpdateCoinText()
    {
        // Refreshes only the coin bar; txt_CurrentCoin is updated by UpdateCurrentCoinText.
        TotalCoin = PlayerPrefs.GetInt("playerCoin");
       
        txt_TotalCoinBar.text = TotalCoin.ToString();
    }
    public void OpenPage(int pageNumber)
    {
        Pages[pageNumber].SetActive(true);
    }
    public void NextPage()
    {
        // Unlike PreviousPage, the page sound plays only when the move succeeds; on the last page,
        // clip 9 plays instead.
        AudioSource SFX = GetComponent<AudioSource>();

        if (pageIndex >= 0 && pageIndex < Pages.Length-1)
        {
            /*
                What will be happened when next page button pressed activated
                according to the game settings.
            */
            
            SFX.clip = nextPageSFX;
            SFX.Play();
            CloseAllWindows();
            pageIndex = pageIndex + 1;
            Pages[pageIndex].SetActive(true);
            PageUpdate();
            // Resends the control type to the car chosen in the garage before the level-select
            // page is used.
            UpdateControlSettingsIcon();

        }
        else
        {
            PlaySFX(9);
        }

        /*
            Check the current page for set active of previous page button.
        */
        if (pageIndex == 0)
        {
            PreviousPageButton.SetActive(false);
        }
        else PreviousPageButton.SetActive(true);

    }
    public void UpdateLevelInfo()
    {
        // Turning the object off and on again restarts its Animator before "Start" is set.
        LevelInfoAnimation.SetActive(false);
        txt_LevelInfo.text = "LEVEL " + GameManager.GM.LevelID.ToString();


        LevelInfoAnimation.SetActive(true);
        LevelInfoAnimation.gameObject.GetComponent<Animator>().SetBool("Start", true);
    }

    IEnumerator StartCoinAnimation()
    {
        // The Animator bool changes only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();
        CoinAnimation.gameObject.GetComponent<Animator>().SetBool("Start", true);
        yield return null;
    }

    IEnumerator StopCoinAnimation()
    {
        yield return new WaitForEndOfFrame();
        CoinAnimation.gameObject.GetComponent<Animator>().SetBool("Start", false);
        yield return null;
    }

    /// <summary>
    /// Any pageIndex other than 0 or 1 leaves the buttons and titles as they were.
    /// </summary>
    public void PageUpdate()
    {
        /*
            Check the current page for set active of garage arrows and next page button.
        */
        if (pageIndex == 0)
        {
            GarageArrows.SetActive(true);
            nextButton.SetActive(true);
            playButton.SetActive(false);
            txt_GaragePageTitle.SetActive(true);
            txt_FooterDescription_Garage.SetActive(true);
            txt_LevelPageTitle.SetActive(false);
            txt_FooterDescription_Level.SetActive(false);
        }
        if(pageIndex == 1)
        {
            GarageArrows.SetActive(false);
            nextButton.SetActive(false);
            playButton.SetActive(true);
            txt_GaragePageTitle.SetActive(false);
            txt_FooterDescription_Garage.SetActive(false);
            txt_LevelPageTitle.SetActive(true);
            txt_FooterDescription_Level.SetActive(true);
        }
    }

    public void PreviousPage()
    {

        // The page sound plays even when pageIndex is already 0 and nothing changes.
        AudioSource SFX = GetComponent<AudioSource>();
        SFX.clip = nextPageSFX;
        SFX.Play();

        // Only moves back when not already on page 0; PageUpdate still runs afterwards either way.
        if (pageIndex > 0 && pageIndex <= Pages.Length - 1)
        {
            CloseAllWindows();
            pageIndex = pageIndex - 1;
            Pages[pageIndex].SetActive(true);
        }

        PageUpdate();

        if (pageIndex == 0)
        {
            PreviousPageButton.SetActive(false);
           
        }
        else PreviousPageButton.SetActive(true);

    }
    /// <summary>
    /// Hides only the menu pages and the success menu; the fail, time-out, rate-us and resume
    /// screens are left unchanged.
    /// </summary>
    void CloseAllWindows()
    {
        for (int i = 0; i < Pages.Length; i++)
        {
            Pages[i].gameObject.SetActive(false);
        }
        successMenu.SetActive(false);
    }
    public void NextCar()
    {
        PlaySoundFX();
        DisableAllGarageCarModels();

        carIndex = carIndex + 1;

        // Wraps forward; for example, with two models, carIndex 1 becomes 2 and then 0.
        if (carIndex > GarageCarModels.Length - 1)
        {
            carIndex = 0;
        }

        // Moves the chosen model to the display spot before showing it.
        GarageCarModels[carIndex].transform.position = carInstantiatePosition.position;
        GarageCarModels[carIndex].SetActive(true);

        /*
            Update playerCar TO garageCar for Using next screen.
        */
        GameManager.GM.CurrentCarUpdate();
        // The current car may now be a different object, so the saved control type is sent to it
        // again.
        UpdateControlSettingsIcon();
        FooterDescriptionCheck();
    }
    public void PreviousCar()
    {
        PlaySoundFX();
        DisableAllGarageCarModels();

        carIndex = carIndex - 1;

        // Wraps backward; from 0 it goes to the last model.
        if (carIndex < 0)
        {
            carIndex = GarageCarModels.Length - 1;
        }

        GarageCarModels[carIndex].transform.position = carInstantiatePosition.position;
        GarageCarModels[carIndex].SetActive(true);

        /*
            Update playerCar TO garageCar for Using next screen.
        */
        GameManager.GM.CurrentCarUpdate();
        UpdateControlSettingsIcon();

        FooterDescriptionCheck();

    }

    /// <summary>
    /// Only car indices 0 and 1 have spec text; for any other index the previous text stays.
    /// </summary>
    public void FooterDescriptionCheck()
    {
        if(carIndex == 0)
        {
            txt_FooterDescription_Garage.GetComponent<Text>().text = "Massey Ferguson 240 - Motor : 50hp - Max Speed : 60km/h - Max Torque : 180 Nm - 1200 d/dak";
        }
        if(carIndex == 1)
        {
            txt_FooterDescription_Garage.GetComponent<Text>().text = "Case IH Magnum 215 - Motor : 150hp - Max Speed : 120km/h - Max Torque : 240 Nm - 1200 d/dak";
        }
    }
    /// <summary>
    /// Turns every garage model off, so only one is visible after NextCar or PreviousCar.
    /// </summary>
    void DisableAllGarageCarModels()
    {
        for (int i = 0; i < GarageCarModels.Length; i++)
        {
            GarageCarModels[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the car-change clip on the shared AudioSource, cutting off any other effect.
    /// </summary>
    void PlaySoundFX()
    {
        AudioSource SFX = GetComponent<AudioSource>();
        SFX.clip = changeCarSFX;
        SFX.Play();
    }

    public void RateUsButton()
    {
        // Opens the store page only; unlike RateUsPopUp, it does not set "Rated", so the prompt
        // can still appear.
        Application.OpenURL("market://details?id=APP_PACKAGE_ID");
    }
    /*
        Function for opening Rate Us Screen
    */
    public void OpenRateUsScreen()
    {
        // A zero time scale also pauses the coin counting behind the prompt.
        RateUsScreen.SetActive(true);
        Time.timeScale = 0;
    }
    /*
        Functions for closing Rate Us Screen
    */
    public void CloseRateUsScreen()
    {
        RateUsScreen.SetActive(false);
        Time.timeScale = 1;
    }
    /*
        RateUs Button, Open Google Play Store Market
    */
    public void RateUsPopUp()
    {
        Application.OpenURL("market://details?id=APP_PACKAGE_ID");
        CloseRateUsScreen();
        // Setting "Rated" to 1 stops OpenSuccessScreen from showing the prompt again.
        PlayerPrefs.SetInt("Rated", 1);
    }
    /*
       DontAsk Button, Close Window And Save asked value for not open custom function's windows
    */
    public void DontAskAgain()
    {
        CloseRateUsScreen();
        // Setting "DontAsk" to 1 stops the prompt in the same way as "Rated".
        PlayerPrefs.SetInt("DontAsk", 1);
    }
    public void MaybeLater()
    {
        CloseRateUsScreen();
        // OpenSuccessScreen does not check "MaybeLater", so the prompt appears again after the
        // next success.
        PlayerPrefs.SetInt("MaybeLater", 1);
    }
    /*
        Resume Screen Functions
    */
    public void OpenResumeScreen()
    {
        // Only changes visibility; the time scale is left as it is.
        resumeScreen.SetActive(true);
    }
    public void CloseResumeScreen()
    {
        resumeScreen.SetActive(false);
    }
}
