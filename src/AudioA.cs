using UnityEngine;
public class AudioA : MonoBehaviour {

	string scenename;
	static AudioA instance;

	void Start () {
		// A return to this scene makes a second copy, which is destroyed so the music plays once.
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);		
		GetComponent<AudioSource> ().Play ();
		if (Application.loadedLevelName == "TillingGame" || Application.loadedLevelName=="Scenec0") {
			GetComponent<AudioSource> ().Stop ();
		}
		else {
			GetComponent<AudioSource> ().Play ();
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// In these scenes Start runs every frame, so any Play is followed by Stop.
		if (Application.loadedLevelName == "TillingGame" || Application.loadedLevelName=="Scenec0") {
			scenename = Application.loadedLevelName;
			Start();
		}
		// On any other scene change, Start reruns once and resumes playback.
		if(Application.loadedLevelName!=scenename){
			Start();
			scenename=Application.loadedLevelName;
		}
	}
}
