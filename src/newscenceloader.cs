/*
 * In Start, marks colormenu with DontDestroyOnLoad so that it stays alive across later scene
 * loads.
 */
using UnityEngine;

[AddComponentMenu("ColorContagious/newscenceloader")]
public class newscenceloader : MonoBehaviour{
	public GameObject colormenu;

	void  Start (){
		DontDestroyOnLoad (colormenu);
	}
	
	void  Update (){
		
	}
	/// <summary>
	/// Requests a load of build index 1 and then of the scene named StartProfileUI.
	/// </summary>
	void once (){
		Application.LoadLevel(1);
		Application.LoadLevel("StartProfileUI");
		
		
	}
}
