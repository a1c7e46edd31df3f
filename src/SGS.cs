/*
 * Keeps the player's progress in one static storedetails instance, loading it at start and writing
 * it back as XML through GameEngine under the "CCDetail" key. If a "ResumeGame" key exists at
 * start, the flat progress fields are copied into slot 0 and the key is renamed. While enabled it
 * listens to three review-prompt events, and a positive rating during a review grants five moves
 * and saves.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;
using System;
using System.Xml.Serialization;

public class SGS : MonoBehaviour {

	/// <summary>
	/// Shared by every caller; replaced only when a load deserializes a non-null object, otherwise
	/// it keeps the defaults from the storedetails constructor.
	/// </summary>
	public static storedetails CurrentTiller=new storedetails();
	/// <summary>
	/// Holds the raw loaded text between load and deserialize; cleared after a successful load.
	/// </summary>
	static string currentPlayerPrefs = string.Empty;
	static bool isPlayerDataFound = false;
	/// <summary>
	/// Every review handler that runs clears this, so a rating only rewards if it was set true
	/// beforehand.
	/// </summary>
	public static bool IsInReview=false;
	/// <summary>
	/// Indexes the two-slot arrays of storedetails, so only 0 or 1 fit the arrays SetDefaults
	/// creates.
	/// </summary>
	public static int ModeNo;


	void Start () 
	{
		// Keeps this object, and with it the event subscriptions, alive across scene loads.
		DontDestroyOnLoad(gameObject);
		LoadPlayerProgress();
		// Runs once: after UpdateVersion fills slot 0 and saves, the value moves to "ResumeGame0"
		// and the old key is deleted, so the next start skips this.
		if (PlayerPrefs.HasKey("ResumeGame")) {
			UpdateVersion();
			PlayerPrefs.SetInt("ResumeGame0",PlayerPrefs.GetInt("ResumeGame"));
			PlayerPrefs.DeleteKey("ResumeGame");
		}
	}
	
	public static bool SavePlayerProgress()
	{
		bool isSaved = false;

		// Any serialization or save exception logs the message and quits the application; the
		// method then returns false.
		try
		{           
			string xml = GameEngine.Serialize(typeof(storedetails), CurrentTiller, SerializationType.XML);

			isSaved = GameEngine.SavePlayerData("CCDetail", xml);
			
		}
		catch(Exception es)
		{
			isSaved = false;
			Debug.Log (es.Message+"\n"+es.Data);
			Application.Quit();
		}
		return isSaved;
	}

	public static bool LoadPlayerProgress()
	{
		bool isLoad = false;

		try
		{
			isPlayerDataFound = GameEngine.LoadPlayerData("CCDetail", ref currentPlayerPrefs);

			if (isPlayerDataFound)
			{
				
				storedetails loaded = (storedetails)GameEngine.Deserialize(typeof(storedetails), currentPlayerPrefs, SerializationType.XML);
				
				if (loaded != null)
				{
					CurrentTiller = loaded;
					currentPlayerPrefs = string.Empty;
					isLoad = true;
				}
				
			}
			isLoad = true;
			
		}
		catch
		{
			isLoad = false;
		}
		return isLoad;
	}

	/// <summary>
	/// Copies each flat field into slot 0 of its per-mode array, e.g. score 120 sets scoreUpdate[0]
	/// and scoreShown[0] to 120, then saves. The grid lists are assigned by reference, so slot 0
	/// and the flat fields share the same list objects.
	/// </summary>
	public static void UpdateVersion()
	{
		CurrentTiller.scoreUpdate[0]=CurrentTiller.score;
		CurrentTiller.scoreShown[0]=CurrentTiller.scoreUpdate[0] ;
		CurrentTiller.levelnoUpdate[0]=CurrentTiller.levelno ;
		CurrentTiller.extramovesUpdate[0]=CurrentTiller.extramoves ; 
		CurrentTiller.reduceUpdate[0]=CurrentTiller.reduce;
		CurrentTiller.comboUpdate[0]=CurrentTiller.combo;
		CurrentTiller.color_valueUpdate[0]=CurrentTiller.color_value;
		CurrentTiller.movesUpdate[0]=CurrentTiller.moves ;
		CurrentTiller.prevtramovesUpdate[0]=CurrentTiller.prevtramoves ;
		CurrentTiller.precoreUpdate[0]=CurrentTiller.precore;
		CurrentTiller.prevpurchsdmoveUpdate[0]=CurrentTiller.prevpurchsdmove ;
		CurrentTiller.origPrevScoreUpdate[0]=CurrentTiller.origPrevScore;
		CurrentTiller.gameoveconUpdate[0]=CurrentTiller.gameovecon;
		CurrentTiller.nextlevconUpdate[0]=CurrentTiller.nextlevcon;
		CurrentTiller.box_colorUpdate[0]=CurrentTiller.box_color;
		CurrentTiller.box_checkerUpdate[0]=CurrentTiller.box_checker;
		CurrentTiller.box_gameovercheckerUpdate[0]=CurrentTiller.box_gameoverchecker;
		CurrentTiller.IsAleradyRatedUpdate[0]=CurrentTiller.IsAleradyRated;
		SavePlayerProgress();
	}

	#region RatingEvent

	/// <summary>
	/// Handlers are added here and removed in OnDisable in matching pairs, so a disabled object
	/// gets no callbacks.
	/// </summary>
	void OnEnable() 
	{
		// Listen for events
		
		Prime31.EtceteraAndroidManager.askForReviewRemindMeLaterEvent += remindMeLater;
		Prime31.EtceteraAndroidManager.askForReviewDontAskAgainEvent += dontAskMe;	
		Prime31.EtceteraAndroidManager.askForReviewWillOpenMarketEvent += rateIt;
	}
	
	void OnDisable()
	{
		// Remove all uses of our events
		
		Prime31.EtceteraAndroidManager.askForReviewRemindMeLaterEvent -= remindMeLater;
		Prime31.EtceteraAndroidManager.askForReviewDontAskAgainEvent -= dontAskMe;	
		Prime31.EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= rateIt;
	}
	
	
	void remindMeLater()
	{
		IsInReview = false;
		Prime31.EtceteraAndroid.resetAskForReview();
	}
	
	
	void dontAskMe()
	{
		
		IsInReview = false;
		
	}
	
	/// <summary>
	/// Rewards only while IsInReview is true: adds 5 to the "purchasedmoves" pref (from 0 if
	/// absent), shows a thank-you alert, asks the Tiller on "Z_camera" to recheck purchases, marks
	/// the current mode as rated and saves. Clearing the flag stops a repeated event from rewarding
	/// twice.
	/// </summary>
	void rateIt()
	{
		if (IsInReview)
		{
			PlayerPrefs.SetInt("purchasedmoves",PlayerPrefs.GetInt("purchasedmoves",0)+5);
			Prime31.EtceteraAndroid.showAlert("Color Contagious", "Thanks for your valuable review\nYou have been rewarded with 5 additional moves", "Ok");
			GameObject.Find("Z_camera").GetComponent<Tiller>().CheckPurchased();
			CurrentTiller.IsAleradyRatedUpdate[ModeNo]=true;
			IsInReview=false;
			SavePlayerProgress();
		}
		
	}

	#endregion







  
}
