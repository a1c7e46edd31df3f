/*
 * Draws a top-left Save button that writes stored progress on each click.
 */
using UnityEngine;

public class gameplaymenu : MonoBehaviour {

	void Start () {
	
	}
	
	void OnGUI () {
		
		if (GUI.Button(new Rect(0,0,100,100),"Save"))
		{

			SGS.SavePlayerProgress();
		}
	}
	
	void Update () {
		
	}
}
