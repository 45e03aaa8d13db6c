/*
 * Runs an animated gate that wakes once any collider enters its trigger. On the first such frame
 * in game it works out whether the current level is listed in ActiveLevels. After that, a looping
 * gate in a matching level starts an open-close cycle that CloseTheGate restarts. A non-looping
 * gate opens when the current car comes within 20 and closes past 100. GateStatus tracks whether
 * the Animator's Active flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoadBlock : MonoBehaviour
{
    public static RoadBlock RB;
    public GameObject Block;
    public float distance;
    public bool Trigger;
   
    Vector3 currentCarPosition;

    bool GateStatus;
    bool GateActivationCheck;


   
    public bool LevelMatch;
    
    public int ActiveLevel;
    [Header("Gate become active if these levels match with the current level")]
    public string ActiveLevels;
    string[] ActiveLevelsStringArray;
    int[] ActiveLevelsIntArray;

    [Header("What happens if current level doesn't match")]
    [Tooltip("If deactive selected, gate only opens in active levels")]
    public bool deactive;
    public bool secureGate; //security gate

    public bool loop;

    [Header("Gate loop delay - if loop is active")]
    public float delay;

    char[] sChar = new char[] { ',' };



    void Awake()
    {
        RB = this;
    }
    
    void Update ()
    {
        // Gate logic runs only after something enters the trigger, and it stops once the car is
        // more than 100 away from a gate that does not loop.
        if (Trigger == true)
        {
            CalculateDistance();
            if (GameManager.GM.inGame == true && GateActivationCheck == false)
            {
                GateActivation();
                if (loop == true && LevelMatch == true)
                {
                    // If deactive is also set, loop is cleared after this starts, so the cycle
                    // opens and closes once and CloseTheGate does not restart it.
                    StartCoroutine(Do());
                }
                else
                    loop = false;
                if (deactive == true)
                {
                   loop = false;
                }

                // Blocks GateActivation from running again; it stays true even after Trigger is
                // reset.
                GateActivationCheck = true;

            }
        }

    }


    void OnTriggerEnter(Collider other)
    {
        Trigger = true;
    }

	// Use this for initialization
	void Start ()
    {
		
	}

    IEnumerator Do()
    {
        // delay seconds pass before opening and again before closing.
        yield return new WaitForSeconds(delay);
        OpenTheGate();
        yield return new WaitForSeconds(delay);
        CloseTheGate();
    }
	
    public void GateActivation ()
    {
		ActiveLevel = GameManager.GM.LevelID;
        // With "3,5" and LevelID 5, LevelMatch is set. An entry that fails to parse stays 0, so it
        // matches LevelID 0. LevelMatch is only ever set true here and never cleared.
        ActiveLevelsStringArray = ActiveLevels.Split(sChar);
        ActiveLevelsIntArray = new int[ActiveLevelsStringArray.Length];
        for (int i = 0; i < ActiveLevelsStringArray.Length; i++)
        {
            int.TryParse(ActiveLevelsStringArray[i], out ActiveLevelsIntArray[i]);
            if (ActiveLevelsIntArray[i] == ActiveLevel)
            {
                LevelMatch = true;
            }
            else if (LevelMatch == false)
                LevelMatch = false;
        }
    }

    void CalculateDistance()
    {
        currentCarPosition = GameManager.GM.CurrentCar.transform.position;
        distance = Vector3.Distance(gameObject.transform.position, currentCarPosition);
        // Together these two checks open the gate within 20 in every case except a secure gate
        // whose level does not match. Deactive, an already open gate or looping each prevent the
        // opening.
        if ((secureGate == true && LevelMatch == true) || (secureGate == false && LevelMatch == false))
        {
            if (distance <= 20 && deactive == false && GateStatus == false && loop == false)
            {
                OpenTheGate();
            }

        }
        if (secureGate == false && LevelMatch == true && distance <= 20 && deactive == false && GateStatus == false && loop == false)
        {
            OpenTheGate();
        }

        // Opening at 20 but closing only beyond 100 leaves a gap, so the gate does not toggle back
        // and forth at a single boundary. A looping gate closes by its own cycle.
        if (distance > 100 && GateStatus == true && loop == false)
        {
            CloseTheGate();
            Trigger = false;
        }
    }

    void OpenTheGate()
    {
        Block.transform.GetComponent<Animator>().SetBool("Active", true);
        GateStatus = true;
    }

    void CloseTheGate()
    {
        Block.transform.GetComponent<Animator>().SetBool("Active", false);
        GateStatus = false;

        if (loop == true && LevelMatch == true)
        {
            StartCoroutine(Do());
        }
    }

    
	
}
