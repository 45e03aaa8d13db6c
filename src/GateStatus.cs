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
	/// ActiveLevels holds comma-separated integers such as "1,4,7". An entry that fails to parse,
	/// such as an empty list, becomes 0.
	/// </summary>
	public void GateActivation (){
	
		ActiveLevelsStringArray = ActiveLevels.Split(sChar);
		ActiveLevelsIntArray = new int[ActiveLevelsStringArray.Length];

		for (int i = 0; i < ActiveLevelsStringArray.Length; i ++ )
		{
			int.TryParse(ActiveLevelsStringArray[i], out ActiveLevelsIntArray[i]);
		}

	}

}
