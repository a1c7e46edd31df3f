/*
 * Drives the game's profile screen: email sign-up, email login, password reset, Facebook login and
 * guest entry. Each of these starts from a tap that Update resolves by raycasting from ProfileCam
 * and switching on the name of the collider it hits. Email taps read the static CreateProfile
 * fields, check them locally and call the web service, with sign-up and login both running through
 * EnterLogin. The Facebook tap goes through FacebookLogInSuccessful, GetCustomInfo and
 * CompletionHandler by way of Prime31 events. Successful routes end in EnterTheGame, which prunes
 * saved files, registers the device and, unless email verification has lapsed, loads
 * _PGS.SceneToLoad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

#region IxlaVel.Gaming.Engine

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Class _ProfileSettings represents an object which is use to manage all functionLOGY regarding login by Email id as well as Login by Facebook
	/// </summary>
    public abstract class _ProfileSettings : MonoBehaviour
    {
		#region Attributes

		#region Public Attributes

		/// <summary>
		/// Accepts 5 to 15 characters, none of them a space, and nothing else. For example "abc12"
		/// matches, while "abcd" (too short) and "abc 12" (contains a space) do not.
		/// </summary>
		public static Regex RGXPassword = new Regex(@"^[^\ ]{5,15}$");
		public static Regex RGXEMail = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
		
		public Camera ProfileCam;
		public GameObject LoginParent;
		public GameObject SignUpParent;
		public GameObject ScreenLayout;
		
		public bool IsCloseButton;
		public GameObject CloseLogin;
		public GameObject CloseCreateProfile;
		public TextMesh MLLoginTitle, MLEMailLIHeading, MLPasswordLIHeading, MLForgetLink, MLLoginButton, MLORText, MLRegisterLaterButton, MLNoteText, MLFreeSignupLink;
		public TextMesh MLSignupTitle, MLFirstNameHeading, MLLastNameHeading, MLEMailSUHeading, MLPasswordSUHeading, MLRetypePasswordSUHeading, MLBackButton, MLSubmitButton;
		
		/// <summary>
		/// Raised from the close-button tap just before the screen enters the game as a guest. It
		/// is static, so every listener on any instance hears it.
		/// </summary>
		public static event Action CloseButtonCall;
		
		#endregion
		
		#region Private Attributes
		
		/// <summary>
		/// Static, so the last server code and alert text are shared by every instance. They are
		/// overwritten at each step of a flow, never read across flows.
		/// </summary>
		private static int statusCode;
		private static string message;
		/// <summary>
		/// Filled by LoginUser through ref and then read for the profile keys. It is replaced with
		/// a new dictionary before each login or reset request.
		/// </summary>
		private IDictionary<string, string> data;
		private Ray ray;
		private RaycastHit hit;
		/// <summary>
		/// In this multi-declaration only regType gets string.Empty; the other strings start as
		/// null. regType is set to "Facebook" on the Facebook tap and to "EMail" after an email
		/// login, and CompletionHandler only acts when it is "Facebook".
		/// </summary>
		private string firstName, lastName, email, photoURL, photoPath, regType = string.Empty;
		/// <summary>
		/// isFacebook lets a single session-open event request profile data. isSignup hides the
		/// login and welcome alerts after sign-up. isResendVerification arms ResendVerification for
		/// the next alert button. isFreshLogin marks that the last email login succeeded, for the
		/// welcome alert.
		/// </summary>
		private bool isFacebook, isSignup, isResendVerification, isFreshLogin;
		
		#endregion
		
		#endregion
		
		#region Methods

		#region Public Methods
		
		// Use this for Initialization
		void Awake()
		{
			// These subscriptions are made once, in Awake; OnDisable removes the Facebook ones.
			// ResendVerification is added separately in OnEnable.
			Prime31.EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
			//Facebook functionLOGY
			Prime31.FacebookManager.sessionOpenedEvent += FacebookLogInSuccessful;
			Prime31.FacebookManager.loginFailedEvent += FacebookLogInFail;
			
			// Initialises the Facebook plugin before any login tap can call logout or
			// loginWithReadPermissions. The progress dialog is then hidden in case an earlier step
			// left it showing.
			Prime31.FacebookAndroid.init(true);
			
			// Hide Waiting while trying to contact with garvizo server
			Prime31.EtceteraAndroid.hideProgressDialog();
		}
		
		// Use this for Initialization
		void Start()
		{
			Debug.Log("Profile setting called");
			// When a saved game is loading and no profile change was asked for, the layout is
			// scaled to zero on X and Y so it doesn't show. The saved profile then goes straight
			// into EnterTheGame. A saved Facebook profile sets IsFBLoaded first, so any later
			// graph callback returns at once.
			if (_PGS.IsLoadGame && !_PGS.IsProfileChangeCall)
			{
				ScreenLayout.transform.localScale = new Vector3(0, 0, 1);
				if (_PGS.CurrentProfile.RegType == "Facebook")
				{
					_PGS.IsFBLoaded = true;
				}

				EnterTheGame(_PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName, _PGS.CurrentProfile.EMailID);
			}
			else
			{
				ScreenLayout.transform.localScale = new Vector3(1, 1, 1);
			}
			
			// IsLoginForScreen picks which panel opens: the login panel when false, the sign-up
			// panel when true. The matching close button is hidden unless IsCloseButton is set.
			if (!_PGS.IsLoginForScreen)
			{
				LoginParent.SetActiveRecursively(true);
				SignUpParent.SetActiveRecursively(false);
				if (!IsCloseButton)
				{
					CloseLogin.SetActiveRecursively(false);
				}
			}
			else
			{
				LoginParent.SetActiveRecursively(false);
				SignUpParent.SetActiveRecursively(true);
				if (!IsCloseButton)
				{
					CloseCreateProfile.SetActiveRecursively(false);
				}
			}
		}
		
		// Update is called once per frame
		void Update()
		{
			// All tap handling is blocked while _PGS.IsUIAccess is false.
			if (!_PGS.IsUIAccess)
				return;

			if (Input.GetMouseButtonDown(0))
			{
				// Only a left press that hits a collider within 1000 units of ProfileCam counts.
				// The hit collider's GameObject name selects the action, so renaming a button
				// object in the scene stops its case from matching.
				ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(ray, out hit, 1000))
				{
					switch (hit.collider.gameObject.name)
					{
						case "08_Back":
							{
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

								// Each button case stops screen movement and hides the on-screen
								// keyboard, if one exists, before it swaps panels or contacts the
								// server.
								CreateProfile.IsMoveScreen = false;
								if (CreateProfile.keyboard != null)
								{
									CreateProfile.keyboard.active = false;
								}
								SignUpParent.SetActiveRecursively(false);
								LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									CloseLogin.SetActiveRecursively(false);
								}
							}
							break;
						case "02_Note":
							{
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

								LoginParent.SetActiveRecursively(false);
								SignUpParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									CloseCreateProfile.SetActiveRecursively(false);
								}
							}
							break;
						case "10_CloseButton":
						case "15_CloseButton":
							{
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

								CreateProfile.IsMoveScreen = false;
								if (CreateProfile.keyboard != null)
								{
									CreateProfile.keyboard.active = false;
								}
								// Listeners run first; EnterTheGame then loads the next scene as
								// "Guest", which also sets the profile status to "Logout".
								if (CloseButtonCall != null)
								{
									CloseButtonCall();
								}
								EnterTheGame("Guest", "Guest");
							}
							break;
						case "09_Submit":
							{
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

								CreateProfile.IsMoveScreen = false;
								if (CreateProfile.keyboard != null)
								{
									CreateProfile.keyboard.active = false;
								}

								// Sign-up checks the connection first, then cleans the input, then
								// validates it in a fixed order. The first failing check shows its
								// regional message and returns, so only one problem is reported
								// per tap.
								if (!GameEngine.IsInternetConnection())
								{
									message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								CreateProfile.EMailID = CreateProfile.EMailID.Replace(" ", string.Empty);
								
								// Removes every character whose code is above 255. Remove(i--, 1)
								// steps the index back, so the character that slides into slot i
								// is checked next. For "a€€b" the first € goes at i=1, i returns
								// to 1, the second € goes too, and "ab" is left.
								for (int i = 0; i < CreateProfile.EMailID.Length; i++)
								{
									if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
									{
										CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);
									}
								}
								
								for (int i = 0; i < CreateProfile.Password.Length; i++)
								{
									if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
									{
										CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);
									}
								}
								
								for (int i = 0; i < CreateProfile.RetypePassword.Length; i++)
								{
									if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
									{
										CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);
									}
								}
								
								// Emptiness is judged after trimming, so a name of spaces alone
								// counts as empty. The length limits below also use the trimmed
								// value, so 15 letters plus padding still passes.
								if (string.IsNullOrEmpty(CreateProfile.FirstName.Trim()))
								{
									message = MultilingualManager.GetRegionalText("205", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (string.IsNullOrEmpty(CreateProfile.LastName.Trim()))
								{
									message = MultilingualManager.GetRegionalText("206", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
								{
									message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
								{
									message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (CreateProfile.FirstName.Trim().Length > 15)
								{
									message = MultilingualManager.GetRegionalText("213", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (CreateProfile.LastName.Trim().Length > 15)
								{
									message = MultilingualManager.GetRegionalText("214", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (!RGXEMail.IsMatch(CreateProfile.EMailID))
								{
									Debug.Log(CreateProfile.EMailID +"   "+  _PGS.Language);
									message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (!RGXPassword.IsMatch(CreateProfile.Password))
								{
									message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								// The retype is compared exactly, untrimmed, while the values sent
								// to the server are trimmed.
								if (CreateProfile.Password != CreateProfile.RetypePassword)
								{
									message = MultilingualManager.GetRegionalText("217", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								_PGS.ProgressIndicator(true);
								// The progress indicator stays on across the blocking server
								// calls. The existence code's regional text is looked up first so
								// the non-204 branches can show it.
								statusCode = GoKart._WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
								// Only 204 leads to creating a profile, with registration type
								// "EMail". Code 207 and any other code show the existence-check
								// message and stop.
								if (statusCode == 204)
								{
									int code = GoKart._WebServiceManagerBase.CreateProfile(CreateProfile.FirstName.Trim(), CreateProfile.LastName.Trim(), CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim(), "EMail");
									_PGS.ProgressIndicator(false);
									message = MultilingualManager.GetRegionalText(code.ToString(), _PGS.Language).Message;
									if (code == 101)
									{
										//Profile is created sucessfully
										Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
										// isSignup is set before EnterLogin so the login alert and
										// the welcome alert are skipped, leaving only the creation
										// alert shown above. EnterLogin clears the flag once login
										// succeeds.
										isSignup = true;
										EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
									}
									else
									{
										Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									}
								}
								else if (statusCode == 207)
								{
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
								else
								{
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
								// Runs on every outcome, including after a successful sign-up has
								// already gone through EnterLogin and EnterTheGame.
								_PGS.ProgressIndicator(false);
							}
							break;
						case "06_Log In":
							{
								Debug.Log("Log in is going on");
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								
								CreateProfile.IsMoveScreen = false;
								if (CreateProfile.keyboard != null)
								{
									CreateProfile.keyboard.active = false;
								}
								
								// Login strips characters above 255 from all five shared fields,
								// not just the two it checks. Unlike sign-up it neither removes
								// spaces from the email nor checks the connection before cleaning,
								// so an email with a space fails the pattern check.
								for (int i = 0; i < CreateProfile.EMailID.Length; i++)
								{
									if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
									{
										CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);
									}
								}
								
								for (int i = 0; i < CreateProfile.Password.Length; i++)
								{
									if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
									{
										CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);
									}
								}
								
								for (int i = 0; i < CreateProfile.RetypePassword.Length; i++)
								{
									if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
									{
										CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);
									}
								}

								for (int i = 0; i < CreateProfile.FirstName.Length; i++)
								{
									if (Convert.ToInt32(CreateProfile.FirstName.ToCharArray()[i]) > 255)
									{
										CreateProfile.FirstName = CreateProfile.FirstName.Remove(i--, 1);
									}
								}

								for (int i = 0; i < CreateProfile.LastName.Length; i++)
								{
									if (Convert.ToInt32(CreateProfile.LastName.ToCharArray()[i]) > 255)
									{
										CreateProfile.LastName = CreateProfile.LastName.Remove(i--, 1);
									}
								}
								
								if (!GameEngine.IsInternetConnection())
								{
									message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
								{
									message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
								{
									message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (!RGXEMail.IsMatch(CreateProfile.EMailID))
								{
									message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if (!RGXPassword.IsMatch(CreateProfile.Password))
								{
									message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								// Values are trimmed here, but the patterns above were matched
								// against the untrimmed fields.
								EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
							}
							break;
						case "10_FacebookLogin":
							{
								Debug.Log("Facebook Log in is going on");
								// Play Click sound
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								
								// Disable Keyboard input while going to Create Profile
								CreateProfile.IsMoveScreen = false;
								if (CreateProfile.keyboard != null)
								{
									CreateProfile.keyboard.active = false;
								}
								
								if (!GameEngine.IsInternetConnection())
								{
									message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								// These values are read later: isFacebook by
								// FacebookLogInSuccessful and regType by CompletionHandler, so
								// they must be set before the login request starts.
								isFacebook = true;
								regType = "Facebook";
								_PGS.CurrentProfile.IsPhotoDownloaded = false;
								
								// Only the "email" read permission is asked for; the graph request
								// later asks for more fields than that.
								string[] permissions = new string[] { "email" };
								
								// The profile is saved with IsPhotoDownloaded cleared before
								// Facebook takes over.
								_PGS.SavePlayerPrefabs();
								_PGS.ProgressIndicator(true);
								// Logging out first makes Facebook open a new session, so
								// sessionOpenedEvent fires and FacebookLogInSuccessful runs for
								// this tap.
								Prime31.FacebookAndroid.logout();

								Prime31.FacebookAndroid.loginWithReadPermissions(permissions);

							}
							break;
						case "11_RegisterLetter":
							{
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

								CreateProfile.IsMoveScreen = false;
								if (CreateProfile.keyboard != null)
								{
									CreateProfile.keyboard.active = false;
								}
								EnterTheGame("Guest", "Guest");
							}
							break;
						case "ForgetPassword":
						case "05_ForgetPassword":
							{
								Debug.Log("Password Forget");
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								
								if (!GameEngine.IsInternetConnection())
								{
									message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								// Only the email pattern is checked; unlike login, characters
								// above 255 are not stripped first.
								if (!RGXEMail.IsMatch(CreateProfile.EMailID))
								{
									message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								data = new Dictionary<string, string>();
								_PGS.ProgressIndicator(true);
								// Before this call the indicator is turned on, and every branch
								// below turns it off.
								statusCode = GoKart._WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
								// The reset is sent only for code 207. Any other code shows its
								// message.
								if (statusCode == 207)
								{
									statusCode = GoKart._WebServiceManagerBase.ForgetPassword(CreateProfile.EMailID.Trim());
									message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
									_PGS.ProgressIndicator(false);
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
								else
								{
									_PGS.ProgressIndicator(false);
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
							}
							break;
						case "14_GarviZoLogo":
							{
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								Application.OpenURL("http://www.garvizo.com");
							}
							break;
					}
				}
			}
		}
		
		#endregion
		
		#region Private Methods
		
		/// <summary>
		/// Subscribed in Awake and does nothing.
		/// </summary>
		private void AlertButtonClicked(String button)
		{
		}
		#endregion
		
		/// <summary>
		/// Handles Facebook's session-open event. It acts only after the Facebook tap has set
		/// isFacebook.
		/// </summary>
		private void FacebookLogInSuccessful()
		{
			if (isFacebook)
			{
				Debug.Log("Its Face book Logged in");
				GetCustomInfo(Prime31.HTTPVerb.GET, "id,name,email,first_name,last_name,gender,picture.type(large),languages,work,age_range,birthday");
				Debug.Log("Fb GetCustomInfo ");
				// Cleared after one request, so further session-open events don't start a second
				// graph request.
				isFacebook = false;
			}
		}
		
		/// <summary>
		/// Any Facebook login failure turns off the progress indicator and shows regional message
		/// 306.
		/// </summary>
		private void FacebookLogInFail(Prime31.P31Error error)
		{
			_PGS.ProgressIndicator(false);
			message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
			Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
		}
		
		/// <summary>
		/// Callback for the graph request made in GetCustomInfo. GetCustomInfo clears IsFBLoaded
		/// before the request, so the first callback gets through. A successful entry sets
		/// IsFBLoaded to true, so later callbacks only turn off the indicator and return.
		/// </summary>
		void CompletionHandler(string error, object result)
		{
			if (_PGS.IsFBLoaded)
			{
				_PGS.ProgressIndicator(false);
				return;
			}
			if (error != null)
			{
				_PGS.ProgressIndicator(false);
				message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
				Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
				Debug.LogError("FB Graph Eroor:" + error);
			}
			else
			{
				if (!_PGS.IsFBLoaded)
				{
					if (regType == "Facebook")
					{
						var dict = result as Dictionary<string, object>;
						Dictionary<string, object> reData = new Dictionary<string, object>();
						
						// The result is reshaped into reData. The code then requires keys
						// "first_name", "last_name", "email" and "picture" → "data" → "url" in it;
						// indexing a Dictionary with a missing key throws KeyNotFoundException.
						GameEngine.ReGenHashTableData(dict, ref reData, string.Empty);
						
						firstName = reData["first_name"].ToString();
						lastName = reData["last_name"].ToString();
						email = reData["email"].ToString();
						
						Dictionary<string, object> picture = reData["picture"] as Dictionary<string, object>;
						Dictionary<string, object> data = picture["data"] as Dictionary<string, object>;
						
						photoURL = data["url"].ToString();
						
						// The local profile is filled and saved from Facebook data before the
						// server is asked whether the email exists. It is saved even if the later
						// server step fails.
						_PGS.CurrentProfile.EMailID = email;
						_PGS.CurrentProfile.FirstName = firstName;
						_PGS.CurrentProfile.LastName = lastName;
						_PGS.CurrentProfile.IsVerified = "Yes";
						_PGS.CurrentProfile.OS = "iOS";
						_PGS.CurrentProfile.RegType = "Facebook";
						_PGS.CurrentProfile.UniqueIDs = new List<string>();
						_PGS.CurrentProfile.Status = "Login";
						_PGS.CurrentProfile.PhotoUrl = photoURL;
						_PGS.SavePlayerPrefabs();
						
						statusCode = GoKart._WebServiceManagerBase.IsUserExists(email);
						// The email is created on the server with an empty password and type
						// "Facebook" only when the existence check returns 204.
						switch (statusCode)
						{
							//New User
							case 204:
								statusCode = GoKart._WebServiceManagerBase.CreateProfile(firstName, lastName, email, string.Empty, "Facebook");
								message = statusCode.ToString();
								if (statusCode == 101)
								{
									PlayerPrefs.SetInt("registered_user", 1);
									// Stored in UTC with the "dd-MMM-yyyy HH:mm:ss" pattern: a
									// two-digit day, abbreviated month name, four-digit year and
									// 24-hour time.
									_PGS.CurrentProfile.CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
									Hashtable attributes = new Hashtable();
									attributes.Add("Registration", "By Facebook");
									attributes.Clear();
									_PGS.SavePlayerPrefabs();
								}
								// A creation code of 101 or 207 counts as success here. It marks
								// the user as registered, stops repeat callbacks through
								// IsFBLoaded and enters the game with the Facebook name and email.
								if (statusCode == 101 || statusCode == 207)
								{
									PlayerPrefs.SetInt("registered_user", 1);
									_PGS.IsFBLoaded = true;
									_PGS.ProgressIndicator(false);
									message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									EnterTheGame(firstName + " " + lastName, email);
								}
								else
								{
									message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
									_PGS.ProgressIndicator(false);
									Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
								break;
							// An existing Facebook account skips creation and enters directly.
							// Other codes from the existence check show their message.
							case 207:
								_PGS.ProgressIndicator(false);
								message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
								PlayerPrefs.SetInt("registered_user", 1);
								Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								EnterTheGame(firstName + " " + lastName, email);
								break;
							default:
								_PGS.ProgressIndicator(false);
								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
								Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Shared by sign-up and login. It runs the existence check, then LoginUser, and on code
		/// 100 copies the returned profile into _PGS.CurrentProfile and enters the game.
		/// </summary>
		private void EnterLogin(string email, string password)
		{
			data = new Dictionary<string, string>();
			_PGS.ProgressIndicator(true);
			// The existence check uses the trimmed CreateProfile.EMailID, while LoginUser below
			// uses the email and password parameters.
			statusCode = GoKart._WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
			message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
			switch (statusCode)
			{
					// Existing User
				case 207:
					// LoginUser fills data through ref. On code 100 the keys "UserID", "EmailID",
					// "Firstname", "Lastname", "datetime" and "Verified" are read directly, so a
					// reply without one of them throws.
					int code = GoKart._WebServiceManagerBase.LoginUser(email, password, ref data);
					message = MultilingualManager.GetRegionalText(code.ToString(), _PGS.Language).Message;
					if (code == 100)
					{
						_PGS.CurrentProfile.UserID = data["UserID"];
						_PGS.CurrentProfile.EMailID = data["EmailID"];
						_PGS.CurrentProfile.FirstName = data["Firstname"];
						_PGS.CurrentProfile.LastName = data["Lastname"];
						_PGS.CurrentProfile.CreateTime = data["datetime"];
						_PGS.CurrentProfile.IsVerified = data["Verified"];
						_PGS.CurrentProfile.OS = "Android";
						_PGS.CurrentProfile.RegType = "EMail";
						_PGS.CurrentProfile.Status = "Login";
						_PGS.CurrentProfile.UniqueIDs = new List<string>();
						regType = "EMail";
						// isFreshLogin is set here, and cleared only on a failed LoginUser, so
						// EnterTheGame shows the welcome alert only after an email login that
						// succeeded.
						isFreshLogin = true;
						_PGS.SavePlayerPrefabs();
						// After sign-up the "logged in" alert is skipped. isSignup is then
						// cleared, but only after EnterTheGame returns.
						if (!isSignup)
						{
							Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
						}
						EnterTheGame(data["Firstname"] + " " + data["Lastname"], data["EmailID"]);
						isSignup = false;
					}
					else
					{
						isFreshLogin = false;
						_PGS.ProgressIndicator(false);
						Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
					}
					break;
				case 204:
				default:
					_PGS.ProgressIndicator(false);
					Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
					break;
			}
		}
		
		/// <summary>
		/// Public entry point, also called by Start for a saved profile and with "Guest" for the
		/// close and register-later buttons. For a real id it grants the one-time bonus, prunes
		/// saved files, registers the device and, for email accounts, checks verification. It then
		/// clears the form and loads the next scene.
		/// </summary>
		public void EnterTheGame(string displayName, string id)
		{
			id = id.Replace("@", "+");
			var directory = new System.IO.DirectoryInfo(Application.persistentDataPath);
			System.IO.FileInfo[] files = directory.GetFiles();
			
			Debug.Log("Enter the game");
			if (id != "Guest")
			{
				// The 5-move bonus is added on top of the saved "purchasedmoves" count only once
				// per profile, because isDownloaded is set and saved right after.
				if (!_PGS.CurrentProfile.isDownloaded)
				{
					PlayerPrefs.SetInt("purchasedmoves", PlayerPrefs.GetInt("purchasedmoves", 0) + 5);
					_PGS.CurrentProfile.isDownloaded = true;
					Debug.Log("5 moves Awarded");
					Prime31.EtceteraAndroid.showAlert("Thank you for registration", "You have been rewarded with 5 additional moves", "Ok");
					_PGS.SavePlayerPrefabs();
				}
				
				foreach (var file in files)
				{
					// Every other file in the persistent data folder is deleted: the guest files,
					// the profile photo, files named after this player's id and files whose names
					// start with "GarviZoDetail" are kept. The id check ignores case.
					if (file.Name != "Guest.txt" && file.Name != "Scores_Guest.txt" && file.Name != "ProfilePhoto.jpg" && !(file.Name.ToLower().EndsWith(id + ".txt", StringComparison.OrdinalIgnoreCase)) && !file.Name.StartsWith("GarviZoDetail", StringComparison.OrdinalIgnoreCase))
					{
						System.IO.File.Delete(file.FullName);
					}
				}
				// The device is registered for every non-guest entry; the returned code is stored
				// but nothing branches on it.
				statusCode = GoKart._WebServiceManagerBase.RegisterDevice(_PGS.CurrentProfile.EMailID, _PGS.BUNDLE_IDENTIFIER, _PGS.DeviceToken, _PGS.MACAddress, _PGS.IPAddress, _PGS.Country, _PGS.SysLanguage);
				if (_PGS.CurrentProfile.RegType == "EMail")
				{
					var dict = new Dictionary<string, string>();
					// For email accounts, code 220 with "TimeExceed" other than "No" blocks entry.
					// Any other code, or "No", lets entry continue.
					int code = GoKart._WebServiceManagerBase.IsUserVerified(_PGS.CurrentProfile.EMailID, ref dict);
					switch (code)
					{
						case 220:
							// The alert offers "Cancel" and "OK". Setting isResendVerification
							// makes ResendVerification act on the button pressed, and the early
							// return leaves the player on the login panel without loading a scene.
							if (dict["TimeExceed"] != "No")
							{
								message = MultilingualManager.GetRegionalText("220", _PGS.Language).Message;
								Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "Cancel", "OK");
								_PGS.CurrentProfile.Status = "LOGOUT";
								SignUpParent.SetActiveRecursively(false);
								LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									CloseLogin.SetActiveRecursively(false);
								}
								isResendVerification = true;
								_PGS.ProgressIndicator(false);
								_PGS.SavePlayerPrefabs();
								return;
							}
							break;
					}
				}
			}
			else
			{
				// Guests are marked "Logout", which also stops the welcome alert below.
				_PGS.CurrentProfile.Status = "Logout";
			}
			// The welcome alert shows only for an email account after a successful fresh login
			// that did not come from sign-up.
			if (_PGS.CurrentProfile.RegType == "EMail" && _PGS.CurrentProfile.Status != "Logout" && isFreshLogin && !isSignup)
			{
				var validMessage = MultilingualManager.GetRegionalText("100", _PGS.Language).Message;
				Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, validMessage, "OK!");
			}
			// The shared form fields are cleared so the next visit to the profile screen starts
			// empty.
			CreateProfile.FirstName = string.Empty;
			CreateProfile.LastName = string.Empty;
			CreateProfile.EMailID = string.Empty;
			CreateProfile.Password = string.Empty;
			CreateProfile.RetypePassword = string.Empty;
			_PGS.SavePlayerPrefabs();
			_PGS.IsProfileChangeCall = false;
			_PGS.IsProfileOn = false;
			_PGS.ProgressIndicator(false);
			// The native progress dialog is shown with empty title and text while the next scene
			// loads; Awake hides it when a profile screen starts.
			Prime31.EtceteraAndroid.showProgressDialog(string.Empty, string.Empty);
			Debug.Log("SceneName :" + _PGS.SceneToLoad);
			Application.LoadLevel(_PGS.SceneToLoad);
		}
		
		/// <summary>
		/// Builds a Graph path of the form "me?fields=…" from the comma-separated field list. The
		/// reply arrives in CompletionHandler.
		/// </summary>
		private void GetCustomInfo(Prime31.HTTPVerb type, string requireData)
		{
			string url = "me?fields=" + requireData;
			// Must be cleared before the request, or CompletionHandler would treat the reply as
			// already handled and drop it.
			_PGS.IsFBLoaded = false;
			Prime31.Facebook.instance.graphRequest(url, type, CompletionHandler);
		}

		/// <summary>
		/// Paired with OnDisable so that enabling and disabling the object adds and removes
		/// ResendVerification in equal numbers.
		/// </summary>
		void OnEnable()
		{
			Prime31.EtceteraAndroidManager.alertButtonClickedEvent += ResendVerification;
		}

		void OnDisable()
		{
			Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= ResendVerification;
			Prime31.FacebookManager.sessionOpenedEvent -= FacebookLogInSuccessful;
			Prime31.FacebookManager.loginFailedEvent -= FacebookLogInFail;			
		}

		/// <summary>
		/// Handles any alert button press, but does nothing unless EnterTheGame has armed it after
		/// a lapsed verification.
		/// </summary>
		private void ResendVerification(String text)
		{
			if (isResendVerification)
			{
				// The plugin passes the button's label, so the four spellings of OK are accepted.
				// "Cancel" skips the resend request but still goes through the clean-up below.
				if (text == "OK" || text == "OK!" || text == "ok!" || text == "ok")
				{
					if (!string.IsNullOrEmpty(_PGS.CurrentProfile.EMailID))
					{
						int code = GoKart._WebServiceManagerBase.ResendVerification(_PGS.CurrentProfile.EMailID);
						
						// Codes 109 and 309 each show their regional message and send the player
						// back to the login panel as "LOGOUT". Any other code only clears the form
						// and flags.
						switch (code)
						{
							//Verification Code is sent sucessfully
							case 109:
								message = MultilingualManager.GetRegionalText("109", _PGS.Language).Message;
								Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK");
								_PGS.CurrentProfile.Status = "LOGOUT";
								SignUpParent.SetActiveRecursively(false);
								LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									CloseLogin.SetActiveRecursively(false);
								}
								_PGS.ProgressIndicator(false);
								_PGS.SavePlayerPrefabs();
								isResendVerification = false;
								break;
							
							case 309:
								message = MultilingualManager.GetRegionalText("309", _PGS.Language).Message;
								Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK");
								_PGS.CurrentProfile.Status = "LOGOUT";
								SignUpParent.SetActiveRecursively(false);
								LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									CloseLogin.SetActiveRecursively(false);
								}
								_PGS.ProgressIndicator(false);
								_PGS.SavePlayerPrefabs();
								isResendVerification = false;
								break;
							
							default:
								CreateProfile.FirstName = string.Empty;
								CreateProfile.LastName = string.Empty;
								CreateProfile.EMailID = string.Empty;
								CreateProfile.Password = string.Empty;
								CreateProfile.RetypePassword = string.Empty;
								_PGS.SavePlayerPrefabs();
								_PGS.IsProfileChangeCall = false;
								_PGS.IsProfileOn = false;
								isResendVerification = false;
								_PGS.ProgressIndicator(false);
								break;
						}
					}
				}
				// Runs on every armed call, whichever button was pressed or code returned. It
				// empties the form, resets the profile flags and disarms the handler for later
				// alerts.
				CreateProfile.FirstName = string.Empty;
				CreateProfile.LastName = string.Empty;
				CreateProfile.EMailID = string.Empty;
				CreateProfile.Password = string.Empty;
				CreateProfile.RetypePassword = string.Empty;
				_PGS.SavePlayerPrefabs();
				_PGS.IsProfileChangeCall = false;
				_PGS.IsProfileOn = false;
				isResendVerification = false;
				_PGS.ProgressIndicator(false);
			}
		}
		#endregion
	}
}
#endregion
