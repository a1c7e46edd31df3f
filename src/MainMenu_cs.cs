using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;
using Prime31;
using System;
using System.Collections.Generic;

[AddComponentMenu("ColorContagious/MainMenu_cs")]
public class MainMenu_cs : MonoBehaviour {
	
	
	public ProfileMainMenu ProfileMenuSetting;
	// Game Objects
	public GameObject playgame_Butt,howtoplay_Butt,highscore_Butt,share_Butt,moregames_Butt,Challengefriend_Butt,store_Butt,resume_Butt;
    public GameObject newgame_Butt, Back_Button;
	public GameObject playgame,howtoplay,highscore,share,moregames,Challengefriend,store,profile,mainmenu,RemoveAds,
	tenmoves,twentyfivemoves,RestorePurchase,resume,newgame;
	public GameObject mainmenu_Butt,profile_Butt,tenmoves_butt,twentyfivemoves_butt,RemoveAds_butt,RestorePurchase_butt;
	public Texture2D hovero,original;
	public GameObject bumpo,rumpo,tempo,tempol,temposelec,popup,hiscore,hooplay,Anibut,lead,close,StorePopUp;
	RaycastHit hito;
	Quaternion[] rot_val;
	Vector3[] box_scal;
	public bool activer,Upevent,Downevent;
	
	// ScoreBoard
	public exSpriteFont playerName,playerScore;
	// MainMenu
	public exSpriteFont mainmeni;
	bool mainmenuevent;
	Vector3 vPopup,temprec;
	
	bool insidecheck;
	// StoreButtons
	public exSpriteFont purchasedMove;
	public static bool storepurchase;
	private bool isStoreButton = false;	
	public exSpriteFont removeAdPurchase;	
	
	public GameObject HowtoPlayClassic;
	public GameObject howtoplayPattern;
	
	public string LeaderBoardID;
	public StoreEvent m_store;
	public InApp_Events m_inApp;
	
	public int AndroidAppId;
	public string AndroidApp_Auth_key;
	
    void sharingCancelledEvent()
    {
        EtceteraAndroid.hideProgressDialog();
    }


    void sharingFinishedwithActivityTypeEvent(string type)
    {
        EtceteraAndroid.hideProgressDialog();
        EtceteraAndroid.showAlert("Share", "Successfully posted...!!!", "Ok");
    }
	
	void OnEnable() {

    }

    void OnDisable() {

    }
   
		
    void Start() {

        m_store = GameObject.Find("00_ScriptObject_SS").GetComponent<StoreEvent>();
		m_inApp = GameObject.Find("00_ScriptObject_SS").GetComponent<InApp_Events>();
		
		
		if(Camera.main.aspect >= (1.7f) || Screen.width == 1685)
		{
			transform.position= new Vector3(transform.position.x, transform.position.y, -12);
		}
		
		storepurchase = true;
		
		EtceteraAndroid.hideProgressDialog();

       
		
        tempo = null;
        rot_val = new Quaternion[6];
        rot_val[0] = Quaternion.Euler(0, 0, 0);
        rot_val[1] = Quaternion.Euler(90, 0, 0);
        rot_val[2] = Quaternion.Euler(180, 0, 0);
        rot_val[3] = Quaternion.Euler(270, 0, 0);
        rot_val[4] = Quaternion.Euler(0, 90, 0);
        rot_val[5] = Quaternion.Euler(0, 270, 0);

        box_scal = new Vector3[6];
        box_scal[0] = new Vector3(.97f, 1, 0.5f);
        box_scal[1] = new Vector3(0.97f, 0.5f, 1);
        box_scal[2] = new Vector3(.97f, 1, 0.5f);
        box_scal[3] = new Vector3(0.97f, 0.5f, 1);
        box_scal[4] = new Vector3(0.5f, 1, .97f);
        box_scal[5] = new Vector3(0.5f, 1, .97f);
		
		purchasedMove.text = PlayerPrefs.GetInt("purchasedmoves",0).ToString();
		
		HighScoreManager.init(AndroidAppId, AndroidApp_Auth_key);
		
		if(ChangeScene.istiller)
		{
			Debug.Log("Ads here in Main Menu");
            ChangeScene.istiller=false;
		}
    }
	
	public void UpdatePurchasedMoveValue()
	{
		purchasedMove.text = PlayerPrefs.GetInt("purchasedmoves",0).ToString();
		
		if (PlayerPrefs.GetInt("removead", 0) == 1) 
		{
			removeAdPurchase.text = "Purchased";
			removeAdPurchase.topColor = Color.green;
			removeAdPurchase.botColor = Color.green;
		} 
		else 
		{
			removeAdPurchase.text = "0.99 %";
		}
		
	}
	

   
    void Update()
    {
        if (_SocialShare.isShareOn == true)
            return;

        if (Input.GetMouseButtonUp(0))
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hito, 25f))
            {
                if (tempo != null && hito.collider.gameObject.tag == "playgame" && tempo.tag == "playgame" && activer == false)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "share" && tempo.tag == "share" && activer == false)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "profile" && tempo.tag == "profile" && activer == false)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "howtoplay" && tempo.tag == "howtoplay" && activer == false)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "highscore" && tempo.tag == "highscore" && activer == false)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "moregames" && tempo.tag == "moregames" && activer == false)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "mainmenu" && tempo.tag == "mainmenu" && activer == false)
                {
                    Upevent = true;
                }                
                else if (tempo != null && hito.collider.gameObject.tag == "store" && tempo.tag == "store" && activer == false)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "Challengefriend" && tempo.tag == "Challengefriend" && activer == true)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "RemoveAds" && tempo.tag == "RemoveAds" && activer == true)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "tenmoves" && tempo.tag == "tenmoves" && activer == true)
                {
                    Upevent = true;
                }   
                else if (tempo != null && hito.collider.gameObject.tag == "resume" && tempo.tag == "resume" && activer == false)
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "newgame" && tempo.tag == "newgame" && activer == false)
                {
                    Upevent = true;
                }                
                else if (tempo != null && hito.collider.gameObject.tag == "twentyfivemoves" && tempo.tag == "twentyfivemoves" && activer == true)
                {
                    Upevent = true;
                }   
				else if (tempo != null && hito.collider.gameObject.tag == "RestorePurchase" && tempo.tag == "RestorePurchase" && activer == true)
                {
                    Upevent = true;
                }   
				
                else if (tempo != null)
                {
                    tempo = null;
                    Upevent = false;
                    Downevent = false;
                }


                if (rumpo != null && hito.collider.gameObject.tag == "Leaderbroad" && activer == true)
                {
                    buttonmatrix(0.7f, rumpo);
					Debug.Log("Lederaboard Button Clicked!");
					HighScoreManager.DisplayOnlineLeaderboard("LEADERBOARD_ID_PLACEHOLDER");
                }
                else if (bumpo != null && hito.collider.gameObject.tag == "close" && activer == true)
                {
                    buttonmatrix(0.07738721f, bumpo);
                    activer = false;
                    popup.SetActiveRecursively(false);
                    hiscore.SetActiveRecursively(false);
                    hooplay.SetActiveRecursively(false);

                    StorePopUp.SetActiveRecursively(false);
                }
                else if (bumpo != null)
                {
                    buttonmatrix(0.07738721f, bumpo);
                }
                else if (rumpo != null)
                {
                    buttonmatrix(0.5258579f, rumpo);
                }

            }

        }

        if (Input.GetMouseButtonDown(0))
        {
            if (_PGS.IsProfileOn == false && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hito, 200f))
            {
                storepurchase = true;
                if (hito.collider.gameObject.tag == "playgame" && tempo == null && activer == false)
                {
					AdsManager.displayFullScreenAds("chartboost");
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                    bouncy(tempo);
                    
                }
                else if (hito.collider.gameObject.tag == "share" && tempo == null && activer == false)
                {
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                    bouncy(tempo);
                    
                }
                else if (hito.collider.gameObject.tag == "profile" && tempo == null && activer == false)
                {
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                    bouncy(tempo);
                    
                }
                //resume button
                else if (hito.collider.gameObject.tag == "resume" && tempo == null && activer == false)
                {
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                    bouncy(tempo);
                    
                }
                //newgame button
                else if (hito.collider.gameObject.tag == "newgame" && tempo == null && activer == false)
                {
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                    bouncy(tempo);
                    
                }
                else if (hito.collider.gameObject.tag == "howtoplay" && tempo == null && activer == false)
                {					
                    AdsManager.displayFullScreenAds("chartboost");
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                    bouncy(tempo);
                    
                }
                else if (hito.collider.gameObject.tag == "highscore" && tempo == null && activer == false)
                {
                    AdsManager.displayFullScreenAds("chartboost");
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                    bouncy(tempo);
                    
                }
                else if (hito.collider.gameObject.tag == "moregames" && tempo == null && activer == false)
                {
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                    bouncy(tempo);
                    
                }
                else if (hito.collider.gameObject.tag == "store" && tempo == null && activer == false)
                {					
                    AdsManager.displayFullScreenAds("chartboost");
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                    bouncy(tempo);
                    
                }
                else if (hito.collider.gameObject.tag == "mainmenu" && tempo == null && activer == false)
                {
                    tempo = hito.collider.gameObject;
                    Back_Button.SetActiveRecursively(false);
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy(tempo);
                    easematrix(0.8f, tempo);
                    easetextmatrix(0.56f, tempo);
                }
                else if (hito.collider.gameObject.tag == "Challengefriend" && tempo == null && activer == true)
                {
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(-3f, tempo);
                    easetextmatrix(-3.2f, tempo);
                    bouncy(tempo);                    
                }
                else if (hito.collider.gameObject.tag == "RemoveAds" && tempo == null && activer == true && storepurchase == true)
                {
                    isStoreButton = true;
                    storepurchase = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(-3f, tempo);
                    easetextmatrix(-3.2f, tempo);
                    bouncy(tempo);
                }
				else if (hito.collider.gameObject.tag == "RestorePurchase" && tempo == null && activer == true && storepurchase == true)
                {
                    isStoreButton = false;
                    storepurchase = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(-3f, tempo);
                    easetextmatrix(-3.2f, tempo);
                    bouncy(tempo);
                }
                else if (hito.collider.gameObject.tag == "tenmoves" && tempo == null && activer == true && storepurchase == true)
                {
                    isStoreButton = true;
                    storepurchase = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(-3f, tempo);
					easetextmatrix(-3.2f, tempo);
					bouncy(tempo);					
                }  
                else if (hito.collider.gameObject.tag == "twentyfivemoves" && tempo == null && activer == true && storepurchase == true)
                {
                    isStoreButton = true;
                    storepurchase = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    easematrix(-3f, tempo);
					easetextmatrix(-3.2f, tempo);
					bouncy(tempo);					
                }				
				// Button For Popup
                else if (hito.collider.gameObject.tag == "Leaderbroad" && activer == true)
                {
                    rumpo = lead;
                    buttonmatrix(0.4f, rumpo);
                }
                else if (hito.collider.gameObject.tag == "close" && activer == true)
                {
                    bumpo = close;
                    buttonmatrix(0.05f, bumpo);
                }

            }
        }
        if (Upevent == true && Downevent == true && tempo.tag == "playgame")
        {
			if ((PlayerPrefs.GetInt("ResumeGame0") != 0 && _PGS.CurrentProfile.isGameComplete == false && SGS.ModeNo == 0)
				|| (PlayerPrefs.GetInt("ResumeGame1") != 0 && _PGS.CurrentProfile.isGameCompletePattern == false && SGS.ModeNo == 1))
			{
                if (insidecheck == false)
                {
                    insidecheck = true;
                    Anibut.GetComponent<Animation>().Play("playgameAni");
                }
                else
                {
                    insidecheck = false;
                    Anibut.GetComponent<Animation>().Play("playgameRev");
                }
            }
			else if ((_PGS.CurrentProfile.isGameComplete == false && SGS.ModeNo == 0) || (_PGS.CurrentProfile.isGameCompletePattern == false && SGS.ModeNo == 1))
			{
				PlayerPrefs.SetInt("ResumeGame"+SGS.ModeNo.ToString(), 0);
				
				Application.LoadLevel(2);
			}
			else if (_PGS.CurrentProfile.isGameComplete == true || _PGS.CurrentProfile.isGameCompletePattern == true)
			{
				SGS.CurrentTiller.SetDefaultGame(SGS.ModeNo);
				PlayerPrefs.SetInt("ResumeGame"+SGS.ModeNo.ToString(), 0);
				if (SGS.ModeNo == 0)
					_PGS.CurrentProfile.isGameComplete = false;
				else
					_PGS.CurrentProfile.isGameCompletePattern = false;
				SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo] = false;
				tempo = null;
                Upevent = false;
                Downevent = false;
				SGS.SavePlayerProgress();
				_PGS.SavePlayerPrefabs();
                Application.LoadLevel(2);
			}
			
		tempo = null;
        Upevent = false;
        Downevent = false;
		
		}
        else if (Upevent == true && Downevent == true && tempo.tag == "profile")
        {
			ProfileMenuSetting.OnProfile();
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "highscore")
        {
            activer = true;
            popup.active = true;
            popup.SetActiveRecursively(true);
            hiscore.SetActiveRecursively(true);
            string[] scores = HighScoreManager.displayHighScore(_PGS.LEADERBOARD_NAME);
            playerName.text = scores[0];
            playerScore.text = scores[1];
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "howtoplay")
        {
            activer = true;
            popup.active = true;
            popup.SetActiveRecursively(true);
            hooplay.SetActiveRecursively(true);
			
			Hashtable howtoPlay = new Hashtable();
			howtoPlay.Add("HowToPlay", "Opened");
			
			if (SGS.ModeNo == 0)
			{
				howtoplayPattern.SetActiveRecursively(false);
			}
			if (SGS.ModeNo == 1)
			{
				HowtoPlayClassic.SetActiveRecursively(false);
			}
			
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        //new game button
        else if (Upevent ==true && Downevent == true && tempo.tag == "newgame")
        {
			PlayerPrefs.SetInt("ResumeGame"+SGS.ModeNo.ToString(), 0);
			
			Application.LoadLevel(2);

            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        //resume Game button
        else if (Upevent == true && Downevent == true && tempo.tag == "resume")
        {
			Application.LoadLevel(2);
			
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "share")
        {
#if UNITY_ANDROID
			SocialShare socialShare = GameObject.Find("INICShare").GetComponent<SocialShare>();
			socialShare.Share("Check out this addictive puzzle game \"Color Contagious\", Awesome color based puzzles. Its Colors to Glory.","https://colorcontagious.example/download", socialShare.AppName,"https://colorcontagious.example/share");
            
#endif
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "moregames")
        {
            Debug.Log("More Games pessed");
			if (GameEngine.IsInternetConnection())
			{				
				Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER&hl=en");
			}
			else
			{
			 	EtceteraAndroid.showAlert("Color Contagious","No Internet Available", "OK");
			}
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "Challengefriend")
        {
            EtceteraAndroid.showEmailComposer(String.Empty, "Challenge for play...!!!", "Beat my score " + PlayerPrefs.GetInt("PlayerScoreColorContagious1") + " and prove you are smarter than me when it comes to color.", true);
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "store")
        {
            if (PlayerPrefs.GetInt("removead",0) == 1)
			{
				Hashtable store = new Hashtable();
				store.Add("store","Opened from Menu");
                removeAdPurchase.text = "Purchased";
				removeAdPurchase.topColor = Color.green;
				removeAdPurchase.botColor = Color.green;
			}
			else
			{
				removeAdPurchase.text = "0.99 %";	
			}

			activer = true;
            popup.active = true;
            popup.SetActiveRecursively(true);
            StorePopUp.SetActiveRecursively(true);
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "mainmenu")
        {
            if (mainmenuevent == true)
            {
                Anibut.GetComponent<Animation>().Play("MainmenuAni");
                mainmeni.text = "Main Menu";
                Back_Button.SetActiveRecursively(true);
                mainmenuevent = false;
            }
            else
            {

                Anibut.GetComponent<Animation>().Play("MainmenuRev");
                mainmeni.text = "Hide Menu";
                mainmenuevent = true;
            }

            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "RemoveAds")
        {
            if (m_inApp.readytopurchase)
            {
				if (PlayerPrefs.GetInt("removead",0) == 0)
				{
					EtceteraAndroid.showProgressDialog("Purchasing","Please Wait..");
				}
                m_store.removeAds();
            }
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "tenmoves")
        {
            if (m_inApp.readytopurchase)
            {
                Debug.Log("tenMoves123");
                EtceteraAndroid.showProgressDialog("Purchasing","Please Wait..");
                m_store.buy10Moves();
            }
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "twentyfivemoves")
        {
            if (m_inApp.readytopurchase)
            {
                Debug.Log("25Moves123");
                EtceteraAndroid.showProgressDialog("Purchasing","Please Wait..");
                m_store.buy25Moves();
            }
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
		else if (Upevent == true && Downevent == true && tempo.tag == "RestorePurchase")
        {
            if (m_inApp.readytopurchase)
            {
                Debug.Log("Restore Click");
                EtceteraAndroid.showProgressDialog("Purchasing","Please Wait..");
                m_store.restore_purchase();
            }
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
    }

    // All Game Object Animation.... 
    void bouncy(GameObject tempor)
    {
        switch (tempor.name)
        {
            case "playgame":
                tempor = playgame_Butt;
                break;
            case "highscore":
                tempor = highscore_Butt;
                break;
            case "howtoplay":
                tempor = howtoplay_Butt;
                break;
            case "share":
                tempor = share_Butt;
                break;
            case "moregames":
                tempor = moregames_Butt;
                break;
            case "Challengefriend":
                tempor = Challengefriend_Butt;
                break;
            case "store":
                tempor = store_Butt;
                break;
            case "resume":
                tempor = resume_Butt;
                break;
            case "newgame":
                tempor = newgame_Butt;
                break;
            case "mainmenu":
                tempor = mainmenu_Butt;
                break;
            case "RemoveAds":
                tempor = RemoveAds_butt;
                break;
            case "tenmoves":
                tempor = tenmoves_butt;
                break;
            case "twentyfivemoves":
                tempor = twentyfivemoves_butt;
                break;
		    case "RestorePurchase":
                tempor = RestorePurchase_butt;
                break;
            case "profile":
                tempor = profile_Butt;
                break;
        }


        int rand_val = UnityEngine.Random.Range(0, rot_val.Length);
        tempor.GetComponent<Renderer>().material.mainTexture = hovero;
        tempor.transform.rotation = rot_val[rand_val];
        tempor.transform.localScale = box_scal[rand_val];

    }

    // Fordward the Gameobject Position and also of Gameobject text position
    void easematrix(float dista, GameObject tempor)
    {

        switch (tempor.name)
        {
            case "playgame":
                tempor = playgame_Butt;
                break;
            case "highscore":
                tempor = highscore_Butt;
                break;
            case "howtoplay":
                tempor = howtoplay_Butt;
                break;
            case "share":
                tempor = share_Butt;
                break;
            case "resume":
                tempor = resume_Butt;
                break;
            case "newgame":
                tempor = newgame_Butt;
                break;
            case "moregames":
                tempor = moregames_Butt;
                break;
            case "Challengefriend":
                tempor = Challengefriend_Butt;
                break;
            case "store":
                tempor = store_Butt;
                break;
            case "mainmenu":
                tempor = mainmenu_Butt;
                break;
            case "RemoveAds":
                tempor = RemoveAds_butt;
                break;
            case "tenmoves":
                tempor = tenmoves_butt;
                break;
            case "twentyfivemoves":
                tempor = twentyfivemoves_butt;
                break;
            case "RestorePurchase":
                tempor = RestorePurchase_butt;
                break;
            case "profile":
                tempor = profile_Butt;
                break;
        }

        temprec = vPopup = tempor.transform.position;
        vPopup.z = dista;
        Animate.Instance.MoveTo(1, tempor.transform, vPopup, 0.2f,0f,Ease.EaseOutElastic);
        StartCoroutine(reverse(temprec, tempor));

    }
    void easetextmatrix(float dista, GameObject tempor)
    {

        switch (tempor.name)
        {
            case "playgame":
                tempor = playgame;
                break;
            case "highscore":
                tempor = highscore;
                break;
            case "howtoplay":
                tempor = howtoplay;
                break;
            case "share":
                tempor = share;
                break;
            case "moregames":
                tempor = moregames;
                break;
            case "Challengefriend":
                tempor = Challengefriend;
                break;
            case "resume":
                tempor = resume;
                break;
            case "newgame":
                tempor = newgame;
                break;
            case "store":
                tempor = store;
                break;
            case "mainmenu":
                tempor = mainmenu;
                break;
            case "RemoveAds":
                tempor = RemoveAds;
                break;
            case "tenmoves":
                tempor = tenmoves;
                break;
            case "twentyfivemoves":
                tempor = twentyfivemoves;
                break;
            case "RestorePurchase":
                tempor = RestorePurchase;
                break;
            case "profile":
                tempor = profile;
                break;
        }

        temprec = vPopup = tempor.transform.position;
        vPopup.z = dista;
        Animate.Instance.MoveTo(1, tempor.transform, vPopup, 0.1f,0f,Ease.EaseOutElastic);
		StartCoroutine(reversetex(temprec, tempor));
    }

    // Scaling GameObject
    void buttonmatrix(float dista, GameObject bump)
    {
        Animate.Instance.ScaleTo(1, bump.transform, new Vector3(dista, dista, dista), 0.5f, 0f, Ease.EaseOutElastic);
    }

	IEnumerator reverse(Vector3 reverval, GameObject originally)
    {
		yield return new WaitForSeconds(0.2f);
		originally.GetComponent<Renderer>().material.mainTexture = original;
		Animate.Instance.MoveTo(1,originally.transform, reverval, 0.3f,0f,Ease.EaseOutElastic);
                
                if (isStoreButton == true)
                {
                    if (originally.name == "mainmenu")
                    {
                        originally.transform.localScale = new Vector3(0.97f, 1f, 0.5f);
                    }
                    else
                    {
                        originally.transform.localScale = new Vector3(1.3f, 1f, 0.5f);
                    }
                    originally.transform.localRotation = Quaternion.identity;
                }
                
		yield return new WaitForSeconds(0.3f);
		StopAllCoroutines();
		switch (originally.name)
		{
		case "playgame":
			Downevent = true;
		break;
		case "highscore":
			Downevent = true;
		break;
		case "howtoplay":
			Downevent = true;
		break;
		case "share":
			Downevent = true;
		break;
		case "moregames":
			Downevent = true;
		break;
		case "store":
			Downevent = true;
		break;
		case "mainmenu":
			Downevent = true;
		break;
		case "Challengefriend":
			Downevent = true;
			break;
        case "RemoveAds":
                Downevent = true;
                break;
            case "tenmoves":
                Downevent = true;
                break;
            case "twentyfivemoves":
                Downevent = true;
                break;
            case "profile":
                Downevent = true;
                break;
		case "RestorePurchase":
                Downevent = true;
            break;
	case "resume":
			Downevent = true;
		break;
	case "newgame":
			Downevent = true;
		break;
		}
    }
	
	IEnumerator reversetex(Vector3 reverval, GameObject originally)
    {
		yield return new WaitForSeconds(0.2f);
		Animate.Instance.MoveTo(1,originally.transform, reverval, 0.3f,0f,Ease.EaseOutElastic);
	}
}
