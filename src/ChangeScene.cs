/*
 * Escape acts as a back step through the three scenes in SceneName: index 2 loads 1, and 1 loads
 * 0. On 0 it raises a native yes/no alert, and the pressed button comes back through ShiftScene.
 */
using UnityEngine;
using Prime31;

public class ChangeScene : MonoBehaviour {

		public string[] SceneName;
		public static bool istiller;
		// Use this for initialization
		void Start () {
				// OnDestroy removes this same handler, so the static event stops calling a
				// destroyed component.
				EtceteraAndroidManager.alertButtonClickedEvent += ShiftScene;
		}

		void OnDestroy () {
				EtceteraAndroidManager.alertButtonClickedEvent -= ShiftScene;
		}
	
		// Update is called once per frame
		void Update () {
				if (Input.GetKeyDown (KeyCode.Escape)) {
						if (Application.loadedLevelName == SceneName [0]) {

								EtceteraAndroid.showAlert (string.Empty, "You realy want to quit?", "Yes..", "No..");
						}
						else if (Application.loadedLevelName == SceneName [1]) {
								Application.LoadLevel (SceneName [0]);
						}
						else if (Application.loadedLevelName == SceneName [2]) {
								Application.LoadLevel (SceneName [1]);
						}
		
				}

		}

		private void ShiftScene(string ButtonName)
		{
			
			// The text must match the button label given to showAlert. The scene is checked again
			// so that a Yes received after leaving scene 0 does not quit.
			if (ButtonName == "Yes.." && Application.loadedLevelName==SceneName[0])
			{
				Application.Quit ();
			}

		}


}
