/*
 * Holds app-wide state in static fields and runs the startup sequence. Awake keeps the object
 * alive across scene loads. Start copies inspector settings into statics, picks keyboard camera
 * offsets from the camera aspect, loads the saved profile and starts collecting device details.
 * The country lookup runs as a coroutine that falls back from the phone's country code to location
 * and then to a web lookup; when it ends, GotoGame chooses the next scene. The profile form reads
 * Cursor, TouchClipNo, CamYKeyboard, CamYOffsetKeyboard and IsUIAccess, and ProgressIndicator
 * toggles IsUIAccess to block that form's input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// An empty concrete subclass: Unity cannot add an abstract MonoBehaviour to a GameObject, so this
/// is the component that carries _PGS.
/// </summary>
public class PGS : _PGS
{
}

namespace IxlaVel.Gaming.Engine
{
    public abstract class _PGS : MonoBehaviour
    {
        //define base class veriable
        public string flurryAppID;
        public enum ProfileStatus { Login, Logout }

        /// <summary>
        /// Seconds between cursor blink toggles in the profile form.
        /// </summary>
        public const float CURSOR_SPEED = 0.8f;
        public const string LEADERBOARD_NAME = "ColorContagious";
        public const string BUNDLE_IDENTIFIER = "com.garvizo.colorcontagious";

        public bool IsShowPromo = false;
        public Camera Cam;
        public static ProfileSettings PSettings;
        /// <summary>
        /// Set in Start from the first character of CursorChar; CreateProfile appends this
        /// character to labels and trims it off them.
        /// </summary>
        public static char Cursor;
        public static int ClickClipNo;
        public static int TouchClipNo;
        /// <summary>
        /// Both keyboard offsets stay 0 until Start sets them from the camera aspect.
        /// </summary>
        public static float CamYOffsetKeyboard = 0;
        public static float CamYKeyboard = 0;
        public static string MLProfileMessageBoxTitle;
        public string NextScene = string.Empty, CursorChar = "|";
        public int ClickSoundClipNo = -1, TouchSoundClipNo = -1;

        //Define Entity
        public static Profile CurrentProfile = new Profile();

        //define baseclass property
        public static string SceneToLoad = string.Empty;
        public static string Language = string.Empty;
        public static string SysLanguage = string.Empty;
        public static string IPAddress = string.Empty;
        public static string MACAddress = string.Empty;
        public static string Country = string.Empty;
        public static string DeviceToken = string.Empty;
        public static bool IsMultilingual = true;
        public static bool IsFBLoaded = false;
        /// <summary>
        /// Gates CreateProfile input; it is false while ProgressIndicator(true) has the bar up.
        /// </summary>
        public static bool IsUIAccess = true;
        public static bool IsLoginForScreen = false;
        public static bool IsProfileChangeCall = false;
        public static bool IsLoadGame = false;
        public static bool IsProfileOn = false;
        public static string SceneName = string.Empty;
        public static bool IsLandscape = false;
        /// <summary>
        /// Holds the raw saved text; LoadPlayerData fills it, and it is cleared after a successful
        /// deserialize.
        /// </summary>
        private static string currentPlayerPrefs = string.Empty;
        private static bool isPlayerDataFound = false;

        private static GameObject progressBar;
        private static GameObject progressIndicator;
        private int videoLoad = 0;
        public static bool IsCountry = true;
        private int count = 0;

        /// <summary>
        /// DontDestroyOnLoad keeps this object, and the static state it sets, alive when GotoGame
        /// loads another scene. SceneName starts as the scene GotoGame loads when no promo video
        /// plays.
        /// </summary>
        private void Awake()
        {
            Prime31.EtceteraAndroid.showProgressDialog("Loading", "");

            SceneName = "StartProfileUI";
            DontDestroyOnLoad(gameObject);

            SceneToLoad = NextScene;
        }

        private void Start()
        {
            // CursorChar must hold at least one character, since element 0 is read without a
            // length check.
            Cursor = CursorChar.ToCharArray()[0];
            ClickClipNo = ClickSoundClipNo;
            TouchClipNo = TouchSoundClipNo;

            // The aspect is rounded to three decimals and matched as invariant text, so 16:9
            // portrait (0.5625) gives "0.562" and 1136x640 gives "1.775".
            float aspect = (float)Math.Round(Cam.aspect, 3);

            switch (aspect.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "0.562":
                case "0.563":
                    IsLandscape = false;
                    CamYKeyboard = -4.4f;
                    CamYOffsetKeyboard = -1.6f;
                    break;

                case "0.667":
                    IsLandscape = false;
                    CamYKeyboard = -4.4f;
                    CamYOffsetKeyboard = 1.9f;
                    break;

                case "0.75":
                    IsLandscape = false;
                    CamYKeyboard = -4.4f;
                    CamYOffsetKeyboard = 0;
                    break;

                case "1.775":
                    IsLandscape = true;
                    CamYKeyboard = -21f;
                    CamYOffsetKeyboard = 9;
                    break;

                // The 1.5 and 1.333 cases set only CamYKeyboard, so CamYOffsetKeyboard keeps its
                // earlier value.
                case "1.5":
                    IsLandscape = true;
                    CamYKeyboard = -21.5f;
                    break;

                case "1.333":
                    IsLandscape = true;
                    CamYKeyboard = -20.66f;
                    break;

                default:
                    // Unlisted aspects scale a known value. Aspect 2.0 gives -(1.5 / 2) * 21.5 =
                    // -16.125. A portrait aspect of 0.5 gives -(0.563 / 0.5) * 4.4 = -4.9544, with
                    // an offset of -(0.563 / 0.5) * 1.6 = -1.8016.
                    if (aspect >= 1)
                    {
                        IsLandscape = true;
                        CamYKeyboard = -(1.5f / aspect) * 21.5f;
                    }
                    if (aspect < 1)
                    {
                        IsLandscape = false;
                        CamYKeyboard = -(0.563f / aspect) * 4.4f;
                        CamYOffsetKeyboard = -(0.563f / aspect) * 1.6f;
                    }
                    break;
            }

            // Both objects are found by path. progressBar is used directly on the next line, so
            // that path must exist in the scene; ProgressIndicator checks both objects for null.
            progressBar = GameObject.Find("00_ScriptObject_SS/ProcessWithoutAccess");
            progressIndicator = GameObject.Find("00_ScriptObject_SS/ProcessWithoutAccess/Processing");
            progressBar.SetActiveRecursively(false);

            LoadPlayerPrefabs();

            // A saved profile whose status is Login in any letter case sets IsLoadGame; Facebook
            // registrations also set IsFBLoaded.
            if (CurrentProfile.Status.ToUpper() == "LOGIN")
            {
                if (CurrentProfile.RegType == "Facebook")
                {
                    IsFBLoaded = true;
                }
                IsLoadGame = true;
            }
            GetDeviceDetails();
        }

        /// <summary>
        /// Called at the end of GetCountry. The message box title is fetched first; the method then
        /// returns without loading any scene if MACAddress or Language is empty.
        /// </summary>
        void GotoGame()
        {
            MLProfileMessageBoxTitle = MultilingualManager.GetRegionalText("PROFILE_MESSAGE_BOX_TITLE", Language).Message;
            count++;
		
            if (string.IsNullOrEmpty(MACAddress) || string.IsNullOrEmpty(Language)) {
                return;
            }
		
            if (IsMultilingual)
            {

            }

            // With IsShowPromo, a PlayerPrefs counter rises by one per call: values 1 to 3 load
            // the VideoPlay scene, and 4 onward load SceneName. Without the promo, int.MaxValue
            // forces SceneName.
            if (IsShowPromo)
            {
                videoLoad = PlayerPrefs.GetInt("VideoPlay", 0);
                videoLoad++;

                PlayerPrefs.SetInt("VideoPlay", videoLoad);
            }
            else
            {
                videoLoad = int.MaxValue;
            }


            if (videoLoad <= 3)
                Application.LoadLevel("VideoPlay");
            else
                Application.LoadLevel(SceneName);
        }

        /// <summary>
        /// Shows or hides the progress bar and sets IsUIAccess to the opposite, so input is blocked
        /// exactly while the bar is requested on. Objects that were not found are skipped.
        /// </summary>
        public static void ProgressIndicator(bool onOff)
        {
            if (progressBar)
                progressBar.SetActiveRecursively(onOff);

            if (onOff)
            {
                IsUIAccess = false;
                if (progressIndicator)
                    progressIndicator.GetComponent<Animation>().Play("RotateProgressIndicator");
            }
            else
                IsUIAccess = true;
        }

        /// <summary>
        /// Serializes CurrentProfile to XML and stores it under the key LoadPlayerPrefabs reads.
        /// Returns the save result, or false after an exception, in which case it also calls
        /// Application.Quit.
        /// </summary>
        public static bool SavePlayerPrefabs()
        {
            bool result = false;
            try
            {
                string SerializeData = string.Empty;

                SerializeData = GameEngine.Serialize(typeof(Profile), CurrentProfile, SerializationType.XML);

                result = GameEngine.SavePlayerData("GarviZoDetail", SerializeData);

            }
            catch (Exception)
            {
                result = false;

                //for quit application
                Application.Quit();
            }

            return result;
        }

        /// <summary>
        /// Replaces CurrentProfile only when saved data exists and deserializes to a non-null
        /// Profile; otherwise the default Profile, with status Logout, stays. Returns true whenever
        /// no exception is thrown, whether or not data was found, and false after one.
        /// </summary>
        public static bool LoadPlayerPrefabs()
        {
            bool status = false;
            try
            {
                isPlayerDataFound = GameEngine.LoadPlayerData("GarviZoDetail", ref currentPlayerPrefs);
				
                if (isPlayerDataFound)
                {
                    Profile profile = (Profile)GameEngine.Deserialize(typeof(Profile), currentPlayerPrefs, SerializationType.XML);
                    if (profile != null)
                    {
                        CurrentProfile = profile;
                        currentPlayerPrefs = string.Empty;
                        status = true;
                    }
                }
                status = true;
            }
            catch
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// The MAC address and language come from the Android plugin; Language and SysLanguage
        /// start out equal.
        /// </summary>
        void GetDeviceDetails()
        {
            MACAddress = DeviceDetailAndroid.getMacAddress();
            Debug.Log("MACAddress:" + MACAddress);
            Language = SysLanguage = DeviceDetailAndroid.getLanguageCode();

            // The IP lookups block, so they run off the main thread and IPAddress is set when
            // they end.
            System.Threading.Tasks.Task.Run(() => IPAddress = GetIpAddress());

            Debug.Log("Country :" + Country + " MACAddress: " + MACAddress + " Language: " + Language + " IPAddress :" + IPAddress);
            // GetCountry runs as a coroutine on this object and ends by calling GotoGame.
            StartCoroutine(GetCountry());
        }

        /// <summary>
        /// Looks up the country in order. First comes the telephony country code, converted between
        /// the two CountryISO forms. Then, with internet and still no result, location is used if
        /// the user enabled it, and after that a web lookup; each later step runs only while
        /// Country is still empty.
        /// </summary>
        private IEnumerator GetCountry()
        {
            Country = DeviceDetailAndroid.getCountryCodeByTelephone();
            Country = IxlaVel.Gaming.Plugins.GetDataFromXML.GetCountryInfo(Country, CountryISO.ISO3166_2, CountryISO.ISO3166_1).ToUpper();
            Debug.Log(Country + " :Country1");
            if (GameEngine.IsInternetConnection() && String.IsNullOrEmpty(Country))
            {
				
                if (Input.location.isEnabledByUser)
                {

                    yield return StartCoroutine(Map.RegionData.GetCountry());
                    Country = Map.RegionData.CountryData.CountryCode;
                    Country = IxlaVel.Gaming.Plugins.GetDataFromXML.GetCountryInfo(Country, CountryISO.ISO3166_2, CountryISO.ISO3166_1).ToUpper();
                    Debug.Log(Country + " :2Country from url");
                    Debug.Log(Country + " :Country from GPS " + Map.RegionData.CountryData.CountryName + " " + Map.RegionData.CountryData.CountryCode);
                }

                if (string.IsNullOrEmpty(Country))
                {
                    // The lookup blocks, so it runs off the main thread while the frames go on.
                    var lookup = System.Threading.Tasks.Task.Run(() => GoKart._WebServiceManagerBase.IPAddressFromURL("http://ip-api.com/json", "country"));
                    // Polling IsCompleted once per frame keeps the coroutine from blocking the
                    // main thread. GetResult then rethrows any failure unwrapped, and only
                    // WebException is caught here.
                    while (!lookup.IsCompleted)
                        yield return null;
                    try
                    {
                        Country = lookup.GetAwaiter().GetResult().ToUpper();
                        Debug.Log(Country + " :3Country from url");
                    }
                    catch (System.Net.WebException ex)
                    {
                        Debug.Log(ex.Message + " ::1111");
                    }
                }
            }
            // Reached whether or not a country was found, so GotoGame runs whenever this coroutine
            // finishes without an exception.
            GotoGame();
        }

        /// <summary>
        /// Runs on a thread-pool thread through Task.Run in GetDeviceDetails. Returns an empty
        /// string when there is no internet connection or every source fails with a WebException.
        /// </summary>
        string GetIpAddress()
        {
            string ipAddress = string.Empty;

            // The IP is fetched with blocking downloads, trying each source in turn until one
            // returns text; the result may keep a trailing newline.
            using System.Net.WebClient client = new System.Net.WebClient();

            if (GameEngine.IsInternetConnection())
            {

                //Get IP Adress
                try
                {
                    ipAddress = client.DownloadString("http://icanhazip.com/");
                    Debug.Log(ipAddress + " :ip1");
                }
                catch (System.Net.WebException ex)
                {
                    Debug.Log(ex.Message + " ::2222");
                    ipAddress = string.Empty;
                }

                if (string.IsNullOrEmpty(ipAddress))
                {
                    try
                    {
                        ipAddress = client.DownloadString("http://ifconfig.me/ip");
                        Debug.Log(ipAddress + " :ip2");
                    }
                    catch (System.Net.WebException ex)
                    {
                        ipAddress = string.Empty;
                        Debug.Log(ex.Message + " ::3333");
                    }
                }

                if (string.IsNullOrEmpty(ipAddress))
                {
                    try
                    {
                        ipAddress = GoKart._WebServiceManagerBase.IPAddressFromURL("http://api.game-service.example/api.php?Key=YOUR_API_KEY&Action=ip2details", "ip");
                        Debug.Log(ipAddress + " :ip3");
                    }
                    catch (System.Net.WebException ex)
                    {
                        ipAddress = string.Empty;
                        Debug.Log(ex.Message + " ::4444");
                    }
                }



                Debug.Log(ipAddress + " :ip");

            }
            return ipAddress;
        }
    }
}
