using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class Modal : MonoBehaviour
{
    /*
       Modal Singleton Instance
   */
    public static Modal MDL;

    /*
        Modal Layer UI.
    */
    public GameObject ModalUI;

    /*
       Public variables for managing UI objects.
   */
    public Text ModalTitle, ModalDescription, ModalButtonText;
    public Button ModalButton;
    public GameObject ModalButtonObject;
    public Button BuyButton;
    public GameObject BuyButtonObject,BuyFuelButtonDefault,BuyFuelButtonTransparent;
    public Text BuyButtonText;
    public Button AdButton,AdButtonFuelScreen;
    public Button BuyFuelButtonFuelScreen;
    public GameObject AdButtonObject;
    public Text AdButtonText;
    public GameObject ModalExitButton;

    /*
        Modal image right-up.
    */
    public GameObject imageRightModal;

    /*
        Audio clip for playing sound effect
    */
    public AudioClip[] alertSFX = new AudioClip[6];

    /*
        Output/Map menu variables.
    */
    public GameObject GameManagerObject;
    public GameObject FuelScreen;

    /*
        Modal Awake Function for Singleton Instance
    */
    void Awake()
    {
        if (MDL != null)
        {
            // A second modal, such as a reloaded scene's, is destroyed and MDL keeps the first.
            // DontDestroyOnLoad keeps this modal when scenes change.
            Destroy(gameObject);
        }
        else
        {
            MDL = this;
        }
        DontDestroyOnLoad(this);
    }

    /*
        Function be called at the Start-Game. 
    */
    void Start()
    {
        CloseModalWindow();
        imageRightModal.SetActive(false);
        
    }
    public void FuelFillListener()
    {
        GameManager.GM.FuelFill();
        CloseModalWindow();
    }
    public void BuyFuelListener()
    {
        GameManager.GM.BuyFuel();
        FuelScreen.SetActive(false);
    }
    public void AdForFuelListener()
    {
        GameManager.GM.WatchAdForFuel();
        FuelScreen.SetActive(false);
    }

    /*
        Fuel Status Bar Modal Open
    */
    public void FuelEmpthy()
    {
        GameManager.GM.TotalCoin = PlayerPrefs.GetInt("playerCoin");
        FuelScreen.SetActive(true);
        AlertSFX(0);

        // 30 coins is the fuel price threshold; below it CoinNotEnough shows the greyed-out buy
        // button.
        if (GameManager.GM.TotalCoin >= 30)
        {
            BuyFuelButtonDefault.SetActive(true);
            BuyFuelButtonTransparent.SetActive(false);
            // Removing before adding stops a listener from stacking each time the fuel screen
            // opens, so one tap triggers one purchase.
            BuyFuelButtonFuelScreen.onClick.RemoveListener(BuyFuelListener);
            BuyFuelButtonFuelScreen.onClick.AddListener(BuyFuelListener);
        }
        else CoinNotEnough();
        AdButtonFuelScreen.onClick.RemoveListener(AdForFuelListener);
        AdButtonFuelScreen.onClick.AddListener(AdForFuelListener);
    }

    /*
        Custom modal prepared for Welcome
    */
    public void WelcomeModal()
    {
        OpenModalWindow();
        ModalTitle.text = "WELCOME!";
        ModalDescription.text = "WELCOME TO THE TRACTOR SIMULATION GAME.";

    }

    /*
        Custom modal prepared for Crash
    */
    public void CrashModal()
    {
        OpenModalWindow();
        ModalTitle.text = "YOU CRASHED";
        ModalDescription.text = "TRY AGAIN!";
    }

    public void LevelIsLocked()
    {
        AlertSFX(0);
    }

    /*
        Open Modal
    */
    public void OpenModalWindow()
    {
        ModalUI.SetActive(true);
        ModalExitButton.SetActive(true);
    }

    /*
        Close Modal
    */
    public void CloseModalWindow()
    {

        ModalUI.SetActive(false);
    }

    /*
        Functions for creating different types pop-up for taking different types of actions.
    */
    public void CoinNotEnough()
    {
        FuelScreen.SetActive(true);
        // The enabled buy button is hidden, but a listener added on an earlier opening stays
        // attached to BuyFuelButtonFuelScreen.
        BuyFuelButtonDefault.SetActive(false);
        BuyFuelButtonTransparent.SetActive(true);
        AlertSFX(0);


        // The ad option is wired here too, because this path is also reached directly, not only
        // through FuelEmpthy.
        AdButtonFuelScreen.onClick.RemoveListener(AdForFuelListener);
        AdButtonFuelScreen.onClick.AddListener(AdForFuelListener);
    }

    /*
        Function that plays SFX in Modal
    */
    public void AlertSFX(int alertIndex)
    {
        AudioSource SFX = GetComponent<AudioSource>();
        SFX.clip = alertSFX[alertIndex];
        SFX.Play();
    }
    /*
        Functions for setting the modal buy and close button.
    */

    public void DefaultModal ()
    {
        ModalButtonObject.SetActive (true);
        BuyButtonObject.SetActive (false);
        AdButtonObject.SetActive (false);
    }
    public void TwoButtonModal()
    {
        ModalButtonObject.SetActive(false);
        BuyButtonObject.SetActive(true);
        AdButtonObject.SetActive(true);
    }
}
