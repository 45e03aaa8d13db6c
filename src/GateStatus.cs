using UnityEngine;

public class GateStatus : MonoBehaviour {

	public string ActiveLevels;
	public string[] ActiveLevelsStringArray;
	public int[] ActiveLevelsIntArray; 

	private char[] sChar = new char[]{','};


	void Start (){
	
		GateActivation();

	}

	void Update (){



	}
	

	/// <summary>
	/// ActiveLevels must be comma-separated integers such as "1,4,7". An empty entry or a space
	/// makes int.Parse throw.
	/// </summary>
	public void GateActivation (){
	
		ActiveLevelsStringArray = ActiveLevels.Split(sChar);
		ActiveLevelsIntArray = new int[ActiveLevelsStringArray.Length];

		for (int i = 0; i < ActiveLevelsStringArray.Length; i ++ )
		{
			ActiveLevelsIntArray[i] = int.Parse(ActiveLevelsStringArray[i]);
		}

	}

}
