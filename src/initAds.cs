using UnityEngine;
using Prime31;


/// <summary>
/// Class for initialize ads
/// </summary>
public class initAds : MonoBehaviour {

	public string ChartBoostAppID;
	public string CharboostSignature;
	private bool isAdsInited = false;

	void Start ()
	{
		// Keeps this object across scene loads so the repeating init survives a scene change.
		DontDestroyOnLoad (this.gameObject);
		// Runs init at once, then every 10 seconds until a stop condition cancels it.
		InvokeRepeating ("init", 0f, 10f);
	}
	/// <summary>
	/// Init this instance.
	/// </summary>
	private void init()
	{
		// Check if remove ads key is true
		if (PlayerPrefs.GetInt ("removead",0) == 1) 
		{
			// Ads switched off: stop retrying, so init never reaches the plugin.
			CancelInvoke("init");
			return;
		}
		// Check internet connection
		if (!AdsManager.CheckInternetConnection ()) {
			// Offline: keep the repeat alive so init retries in 10 seconds.
			return;
		}
		// Check if ads is already inited
		if (isAdsInited)
		{
			CancelInvoke("init");
			return;
		}
		// Init ads
		ChartboostAndroid.init( ChartBoostAppID, CharboostSignature, true );
		// Set before cancelling so any later call exits without initializing twice.
		isAdsInited = true;
		CancelInvoke("init");
	}
}
