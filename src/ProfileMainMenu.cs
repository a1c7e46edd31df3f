/*
 * Drives an in-game profile panel built from TextMesh objects and seen through its own camera.
 * Each mouse press and release is raycast from ProfileCam, and Update switches on the name of the
 * collider it hits. A press on an input background opens a TouchScreenKeyboard and sets one focus
 * flag. A release handles the buttons for editing, confirming, cancelling, changing profile,
 * logging in, signing up and closing. Later in the same Update, the focused field copies the
 * keyboard text into its TextMesh with a blinking cursor, and the camera eases toward a target
 * height. Typed values are held in static strings, which Confirm checks, filters and sends through
 * WebServiceManager before it writes and saves the shared _PGS.CurrentProfile.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.GoKart;

/// <summary>
/// Adds no members of its own; ProfileMainMenu reads the password pattern RGXPassword through the
/// base type _ProfileSettings.
/// </summary>
public class ProfileSettings : _ProfileSettings
{
}

/// <summary>
/// Start and Update use the inspector fields below without null checks, so every field must be
/// assigned in the scene.
/// </summary>
public class ProfileMainMenu : MonoBehaviour
{
    #region Public Variables
    public Camera ProfileCam;
    public TextMesh TMFirstName;
    public TextMesh TMLastName;
    public TextMesh TMOldPassword;
    public TextMesh TMNewPassword;
    public TextMesh TMRetypePassword;
    public TextMesh TMProfileName;
    public TextMesh TMProfileEmailId;
    public GameObject Profile;
    public GameObject GroupProfileInfo;
    public GameObject GroupEditProfileInfo;
    public GameObject ButtonEditProfile;
    public GameObject ButtonChangeProfile;
    public GameObject ButtonSignUp;
    public GameObject ButtonLogin;
    public GameObject ProfileDialogBox;
    public GameObject PInfoCloseButton;
    public GameObject PInfoEditCloseButton;
    public TextMesh TMDialogBoxText;
    public Material ProfilePictureMat;
    public Texture2D DefaultProfilePic;
    public bool IsCloseButton;
    public TextMesh MLEditProfileButton;
    public TextMesh MLChangeProfileButoon;
    public TextMesh MLSignupButton;
    public TextMesh MLLoginButton;
    public TextMesh MLEditProfileTitle;
    public TextMesh MLChangePasswordText;
    public TextMesh MLOldPasswordHeading;
    public TextMesh MLNewPasswordHeading;
    public TextMesh MLRetypePasswordHeading;
    public TextMesh MLConfirmHeading;
    public TextMesh MLCancelHeading;
    public TextMesh MLAlertBackButton;
    public TextMesh MLAlertProceedButton;
    /// <summary>
    /// Index 0 is applied to a password field that was left empty and shows the placeholder; index
    /// 1 is applied while typing and once the field holds text.
    /// </summary>
    public Material[] FontMat=new Material[2];
    #endregion    

    #region Private Variables

    /// <summary>
    /// Holds one asterisk per typed password character. It is rebuilt every frame while a password
    /// field has focus, and the next press copies it into that field's TextMesh and then clears it.
    /// </summary>
    private string tempText=string.Empty;
    /// <summary>
    /// Chooses the camera target in Update: true eases ProfileCam toward camYOffset, false eases it
    /// back to local y 0.
    /// </summary>
    private bool isMoveScreen;
    /// <summary>
    /// Focus flags. The press handler clears all of them and then sets at most one, and it opens
    /// the keyboard in the same step. Because of that, Update can read keyboard without a null
    /// check whenever a flag is true.
    /// </summary>
    private bool isOldPassword;
    private bool isNewPassword;
    private bool isRetypeNewPassword;
    private bool isFirstName;
    private bool isLastName;

    private Ray ray;
    private RaycastHit hit;
    private TouchScreenKeyboard keyboard;
    /// <summary>
    /// Time of the last cursor blink toggle. Tapping a field also resets it, so the blink starts a
    /// fresh interval there.
    /// </summary>
    private DateTime dt;
    private bool isCursor = false;
    /// <summary>
    /// Target camera height: _PGS.CamYKeyboard for name fields, and that value minus
    /// _PGS.CamYOffsetKeyboard for password fields.
    /// </summary>
    private float camYOffset;

    #endregion

    #region Static Variables

    /// <summary>
    /// These statics keep their values across instances and scene loads. FirstName and LastName
    /// become non-empty only after a name field is tapped or typed into, and Confirm uses that to
    /// decide whether the names were edited.
    /// </summary>
    public static string FirstName = string.Empty;

    public static string LastName = string.Empty;

    public static string OldPassword = string.Empty;

    public static string NewPassword = string.Empty;

    public static string RetypePassword = string.Empty;
   
    /// <summary>
    /// Raised by OffProfile just before the panel is deactivated, so subscribers can react to the
    /// profile closing.
    /// </summary>
    public static event Action CloseButtonCall;

    private static string message = string.Empty;

    /// <summary>
    /// Set back to -1 at the start of each Confirm, then holds the last code returned by
    /// WebServiceManager, which is also used as the key for the message text.
    /// </summary>
    private static int statusCode = -1;
    #endregion
    /// <summary>
    /// Fills the read-only header and the edit fields from the current profile, hides the
    /// confirmation dialog, and starts loading the picture.
    /// </summary>
    void Start()
    {
        ProfileDialogBox.SetActiveRecursively(false);

        if (_PGS.CurrentProfile.Status != _PGS.ProfileStatus.Logout.ToString())
        {
            TMProfileName.text = _PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName;
            TMProfileEmailId.text = _PGS.CurrentProfile.EMailID;
        }
        else
        {
            TMProfileName.text = "Guest";
            TMProfileEmailId.text = string.Empty;
        }

        TMFirstName.text = _PGS.CurrentProfile.FirstName;
        TMLastName.text = _PGS.CurrentProfile.LastName;
        
        // Only a Facebook profile that is not logged out gets a remote photo; every other case
        // uses DefaultProfilePic. GetPhoto runs as a coroutine, so the default material texture
        // stays in place until the download or the cached file is applied.
        if (_PGS.CurrentProfile.RegType != "Facebook" || _PGS.CurrentProfile.Status == _PGS.ProfileStatus.Logout.ToString())
        {
            ProfilePictureMat.mainTexture = DefaultProfilePic;
        }
        else
        {
            StartCoroutine(GetPhoto(_PGS.CurrentProfile.PhotoUrl));
        }
    }
    void Update()
    {
        #region Input.GetMouseButtonDown

        // Press handling: leaving the old focus and possibly taking a new one.
        if (Input.GetMouseButtonDown(0))
        {
            ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100.0f))
            {
                string hitInputName = hit.collider.name;
                // Writes the masked text into the field being left before the flags are cleared,
                // so a password field keeps its asterisks and loses the trailing cursor.
                if (isOldPassword)
                {
                    TMOldPassword.text = tempText;
                    tempText = string.Empty;
                }
                if (isNewPassword)
                {
                    TMNewPassword.text = tempText;
                    tempText = string.Empty;
                }
                if (isRetypeNewPassword)
                {
                    TMRetypePassword.text = tempText;
                    tempText = string.Empty;
                }

                // Trim removes the cursor glyph only at the ends. A name field left while the
                // cursor was showing therefore goes back to its plain text.
                TMFirstName.text = TMFirstName.text.Trim(new char[] { _PGS.Cursor });
                TMLastName.text = TMLastName.text.Trim(new char[] { _PGS.Cursor });
                isFirstName = false; isLastName = false;
                isOldPassword = false;
                isNewPassword = false;
                isRetypeNewPassword = false;
                // Only the input backgrounds are matched here; any other hit just ends focus, and
                // the releases below handle the buttons.
                switch (hitInputName)
                {
                    #region BGFName

                    case "BGFName":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);

                        dt = DateTime.UtcNow;
                        isFirstName = true;
                        // Opens a plain keyboard (no autocorrection, single line, not secure) with
                        // empty text, then fills it from the field so editing continues from the
                        // current name.
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);

                        // Copying into the static as well marks the name as edited, even if it is
                        // not changed later.
                        if (!string.IsNullOrEmpty(TMFirstName.text))
                        {
                            keyboard.text = FirstName = TMFirstName.text;
                        }

                        isMoveScreen = true;
                        camYOffset = _PGS.CamYKeyboard;

                        break;

                    #endregion

                    #region BGLName

                    case "BGLName":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);

                        dt = DateTime.UtcNow;
                        isLastName = true;
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);

                        if (!string.IsNullOrEmpty(TMLastName.text))
                        {
                            keyboard.text = LastName = TMLastName.text;
                        }

                        isMoveScreen = true;
                        camYOffset = _PGS.CamYKeyboard;

                        break;

                    #endregion

                    #region BGOPassword

                    case "BGOPassword":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);

                        dt = DateTime.UtcNow;
                        isOldPassword = true;
                        // The fifth argument asks for a secure keyboard. The field is cleared, so
                        // the user always types the password again from scratch.
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        TMOldPassword.text = string.Empty;
                        TMOldPassword.gameObject.GetComponent<Renderer>().material = FontMat[1];

                        isMoveScreen = true;
                        // Password fields give a smaller target than name fields, differing by
                        // _PGS.CamYOffsetKeyboard.
                        camYOffset = _PGS.CamYKeyboard-_PGS.CamYOffsetKeyboard;

                        break;

                    #endregion

                    #region BGNPassword

                    case "BGNPassword":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);

                        dt = DateTime.UtcNow;
                        isNewPassword = true;
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        TMNewPassword.text = string.Empty;
                       TMNewPassword.gameObject.GetComponent<Renderer>().material = FontMat[1];

                        isMoveScreen = true;
                        camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;

                        break;

                    #endregion  

                    #region BGRTNPassword

                    case "BGRTNPassword":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);

                        dt = DateTime.UtcNow;
                        isRetypeNewPassword = true;
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        TMRetypePassword.text = string.Empty;
                        TMRetypePassword.gameObject.GetComponent<Renderer>().material = FontMat[1];

                        isMoveScreen = true;
                        camYOffset = _PGS.CamYKeyboard-_PGS.CamYOffsetKeyboard;

                        break;                       

                    #endregion
                }
            }
        }

        #endregion

        #region Input.GetMouseButtonUp

        // Release handling for buttons; this uses its own raycast at the release position.
        if (Input.GetMouseButtonUp(0))
        {
            ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100.0f))
            {
                string hitInputName = hit.collider.name;
                switch (hitInputName)
                {
                    #region 05_ChangeProfile

                    // The dialog text depends on whether a user is logged in. The dialog's Proceed
                    // and Back buttons are handled further down as 05_Proceed and 04_Back.
                    case "05_ChangeProfile":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

                        if (_PGS.CurrentProfile.Status != _PGS.ProfileStatus.Logout.ToString())
                        {
                            message = MultilingualManager.GetRegionalText("107", _PGS.Language).Message;
                        }
                        else
                        {
                            message = MultilingualManager.GetRegionalText("108", _PGS.Language).Message;
                        }
                        TMDialogBoxText.text = message;
                        ProfileDialogBox.SetActiveRecursively(true);

                        break;

                    #endregion

                    #region 04_EditProfile

                    case "04_EditProfile":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

                        // Clearing the statics means Confirm sends no profile update unless a name
                        // field is touched again during this edit.
                        FirstName=LastName = string.Empty;
                        TMFirstName.text = _PGS.CurrentProfile.FirstName;
                        TMLastName.text = _PGS.CurrentProfile.LastName;
                        isMoveScreen = false;
                        // Closes any open keyboard. The Keyboard Status block below then sees it
                        // inactive and returns the camera.
                        if (keyboard != null)
                           { keyboard.active = false; }
                        GroupProfileInfo.SetActiveRecursively(false);
                        GroupEditProfileInfo.SetActiveRecursively(true);

                        if (!IsCloseButton)
                        {
                            PInfoCloseButton.SetActiveRecursively(false);  
                            PInfoEditCloseButton.SetActiveRecursively(false);                          
                        }

                        break;

                    #endregion

                    #region 11_Cancel

                    // Throws away unsaved name edits by reloading them from the profile, and
                    // clears all five typed statics.
                    case "11_Cancel":   
                        Debug.Log("1234");
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

                        TMFirstName.text = _PGS.CurrentProfile.FirstName;
                        TMLastName.text = _PGS.CurrentProfile.LastName;

                        FirstName =LastName= OldPassword = NewPassword = RetypePassword = string.Empty;
                       
                        if (keyboard != null)
                        { keyboard.active = false; }

                        GroupEditProfileInfo.SetActiveRecursively(false);
                        GroupProfileInfo.SetActiveRecursively(true);

                        if (!IsCloseButton)
                        {
                            PInfoCloseButton.SetActiveRecursively(false);
                            PInfoEditCloseButton.SetActiveRecursively(false);
                        }
                        // Login and Sign Up are hidden after a cancel whatever the login status,
                        // unlike Confirm and OnProfile, which check it.
                        ButtonLogin.SetActiveRecursively(false);
                        ButtonSignUp.SetActiveRecursively(false); 
                        break;

                    #endregion

                    #region 10_Confirm

                    // Confirm order: empty-name checks, then the optional profile update, then the
                    // optional password change, then the view switch only if nothing failed.
                    case "10_Confirm":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

                        if (keyboard != null)
                           { keyboard.active = false; }

                        bool proceed = true;
                        statusCode = -1;

                        if (string.IsNullOrEmpty(TMFirstName.text.Trim()))
                        {
                            message = MultilingualManager.GetRegionalText("205", _PGS.Language).Message;
                            Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                            // This return leaves Update entirely, so the camera easing and
                            // keyboard handling below are skipped for this frame.
                            return;
                        }
                        if (string.IsNullOrEmpty(TMLastName.text.Trim()))
                        {
                            message = MultilingualManager.GetRegionalText("206", _PGS.Language).Message;
                            Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                            return;
                        }

                        // Runs only when a name field was touched since Edit Profile, so unchanged
                        // names cause no web call.
                        if (!string.IsNullOrEmpty(FirstName) || !string.IsNullOrEmpty(LastName))
                        {
                            // Each loop removes characters whose code is above 255. The i-- makes
                            // the loop check the same index again after a removal, so "A中B"
                            // becomes "AB", while "Zoë" is kept because ë is 235.
                            FirstName = TMFirstName.text;
                            LastName = TMLastName.text;
                            //IF Not EnGlish Then test it

                            for (int i = 0; i < FirstName.Length; i++)
                            {
                                if (Convert.ToInt32(FirstName.ToCharArray()[i]) > 255)
                                {
                                    FirstName = FirstName.Remove(i--, 1);
                                }
                            }

                            for (int i = 0; i < LastName.Length; i++)
                            {
                                if (Convert.ToInt32(LastName.ToCharArray()[i]) > 255)
                                {
                                    LastName = LastName.Remove(i--, 1);
                                }
                            }                           
                            
                            // The filtered names are sent along with the current e-mail ID and
                            // user ID. The returned code is used as the key for the regional
                            // message text.
                            statusCode = WebServiceManager.UpdateProfile(FirstName, LastName, _PGS.CurrentProfile.EMailID, _PGS.CurrentProfile.UserID);
                            message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;

                            // Only code 302 blocks closing the form and shows the message. Any
                            // other code is treated as success here.
                            if (statusCode == 302)
                            { proceed = false; Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!"); }

                            // Clearing here means the loops after the proceed check find empty
                            // strings.
                            FirstName = string.Empty;
                            LastName = string.Empty;

                        }

                        if (proceed)
                        {
                            // The profile stores the TextMesh text as shown on screen, not the
                            // filtered copy sent to the service.
                            _PGS.CurrentProfile.FirstName = TMFirstName.text;
                            _PGS.CurrentProfile.LastName = TMLastName.text;

                            for (int i = 0; i < FirstName.Length; i++)
                            {
                                if (Convert.ToInt32(FirstName.ToCharArray()[i]) > 255)
                                {
                                    FirstName = FirstName.Remove(i--, 1);
                                }
                            }

                            for (int i = 0; i < LastName.Length; i++)
                            {
                                if (Convert.ToInt32(LastName.ToCharArray()[i]) > 255)
                                {
                                    LastName = LastName.Remove(i--, 1);
                                }
                            }                           

                            TMProfileName.text = _PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName;
                            // Saves the profile to local storage through _PGS after the header is
                            // refreshed.
                            _PGS.SavePlayerPrefabs();
                        }

                        // The password change is tried only when all three password fields hold
                        // text. If any is empty, the passwords are skipped without a message.
                        if (!string.IsNullOrEmpty(OldPassword) && !string.IsNullOrEmpty(NewPassword) && !string.IsNullOrEmpty(RetypePassword))
                        {
                            // Same character filter as for the names, applied to each password
                            // before they are compared.
                            for (int i = 0; i < OldPassword.Length; i++)
                            {
                                if (Convert.ToInt32(OldPassword.ToCharArray()[i]) > 255)
                                {
                                    OldPassword = OldPassword.Remove(i--, 1);
                                }
                            }

                            for (int i = 0; i < NewPassword.Length; i++)
                            {
                                if (Convert.ToInt32(NewPassword.ToCharArray()[i]) > 255)
                                {
                                    NewPassword = NewPassword.Remove(i--, 1);
                                }
                            }

                           for (int i = 0; i < RetypePassword.Length; i++)
                            {
                                if (Convert.ToInt32(RetypePassword.ToCharArray()[i]) > 255)
                                {
                                    RetypePassword = RetypePassword.Remove(i--, 1);
                                }
                            }
                            
                        
                            // Comparison happens after filtering, so two inputs that differ only
                            // in characters above 255 count as equal.
                            if (NewPassword == RetypePassword)
                            {
                                // The new password must match the shared RGXPassword pattern
                                // before any web call is made.
                                if (!_ProfileSettings.RGXPassword.IsMatch(NewPassword))
                                {
                                    message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
                                    Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                }
                                else
                                {
                                    // Sends the e-mail ID, the old and new passwords and the user
                                    // ID; the code that comes back picks the message.
                                    statusCode = WebServiceManager.ChangePassword(_PGS.CurrentProfile.EMailID, OldPassword,
                                                                                       NewPassword,
                                                                                       _PGS.CurrentProfile.UserID);
                                    message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;

                                    // Code 103 is the only result that clears the passwords. Any
                                    // other code keeps the form open and shows its message.
                                    if (statusCode != 103)
                                    { proceed = false; Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!"); }
                                    else
                                    {
                                        OldPassword = string.Empty;
                                        NewPassword = string.Empty;
                                        RetypePassword = string.Empty;
                                    }
                                }
                            }
                            else
                            {
                                // A mismatch keeps the form open so the user can type the
                                // passwords again.
                                proceed = false;
                                message = MultilingualManager.GetRegionalText("217", _PGS.Language).Message;
                                Prime31.EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                            }

                            
                        }
                        
                        // Closes the edit form and applies the same button layout rules as
                        // OnProfile.
                        if (proceed)
                        {
                            FirstName = string.Empty;
                            LastName = string.Empty;
                            OldPassword = string.Empty;
                            NewPassword = string.Empty;
                            RetypePassword = string.Empty;
                            GroupEditProfileInfo.SetActiveRecursively(false);
                            GroupProfileInfo.SetActiveRecursively(true);
                            if(!IsCloseButton)
                            {
                                PInfoCloseButton.SetActiveRecursively(false);
                                PInfoEditCloseButton.SetActiveRecursively(false);
                            }
                            if (_PGS.CurrentProfile.Status != _PGS.ProfileStatus.Logout.ToString())
                            {
                                ButtonSignUp.SetActiveRecursively(false); ButtonLogin.SetActiveRecursively(false);
                                // Logged-in profiles whose RegType is not "EMail" lose Edit
                                // Profile, and Change Profile moves to local x 0.
                                if (_PGS.CurrentProfile.RegType != "EMail")
                               {
                                    ButtonEditProfile.SetActiveRecursively(false);
                                    ButtonChangeProfile.transform.localPosition = new Vector3(0, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
                                }
                            }
                            else
                            {
                                ButtonEditProfile.SetActiveRecursively(false); ButtonChangeProfile.SetActiveRecursively(false);
                            }
                        }

                        // Also hides the Change Profile dialog, even when it was not open.
                        ProfileDialogBox.SetActiveRecursively(false);
                        break;

                    #endregion

                    #region 05_Proceed

                    // Marks the profile as logged out, forces the photo to download again for the
                    // next profile, saves, and reloads _PGS.SceneName.
                    case "05_Proceed":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                        _PGS.IsLoginForScreen = false;
                        _PGS.CurrentProfile.Status = _PGS.ProfileStatus.Logout.ToString();
                        _PGS.IsProfileChangeCall = true;
                        _PGS.CurrentProfile.IsPhotoDownloaded = false;
                        _PGS.SavePlayerPrefabs();
                        Application.LoadLevel(_PGS.SceneName);
                        break;

                    #endregion

                    #region 04_Back

                    case "04_Back":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                        ProfileDialogBox.SetActiveRecursively(false);
                        break;

                    #endregion

                    #region 07_Log In

                    // Same steps as 05_Proceed.
                    case "07_Log In":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                        _PGS.IsLoginForScreen = false;
                        _PGS.CurrentProfile.Status = _PGS.ProfileStatus.Logout.ToString();
                        _PGS.IsProfileChangeCall = true;
                        _PGS.CurrentProfile.IsPhotoDownloaded = false;
                        _PGS.SavePlayerPrefabs();
                        Application.LoadLevel(_PGS.SceneName);
                        break;

                    #endregion

                    #region 06_SignUp

                    // Differs from Log In only by setting IsLoginForScreen to true before the
                    // reload.
                    case "06_Sign Up":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                        _PGS.IsLoginForScreen = true;
                        _PGS.CurrentProfile.Status = _PGS.ProfileStatus.Logout.ToString();
                        _PGS.IsProfileChangeCall = true;
                        _PGS.CurrentProfile.IsPhotoDownloaded = false;
                        _PGS.SavePlayerPrefabs();
                        Application.LoadLevel(_PGS.SceneName);
                        break;

                    #endregion

                    #region Close Profile

                    case "08_CloseButton":
                    case "12_CloseButton":
                         _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                        // While the Change Profile dialog is showing, the close buttons do
                        // nothing. The return also skips the rest of Update for this frame.
                        if (ProfileDialogBox.active)
                            return;
                        if (keyboard != null)
                        { keyboard.active = false;
                        }
                        OffProfile();
                        break;
                        
                    #endregion
                }
            }
        }

        #endregion

        #region isMoveScreen

        // Moves 25% of the remaining distance each frame. With a target of 4 from y 0, the camera
        // goes to 1, then 1.75, then about 2.31, so the speed depends on frame rate.
        if (isMoveScreen)
        {
          ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x,
                                       Mathf.Lerp(ProfileCam.transform.localPosition.y, camYOffset, 0.25f),
                                       ProfileCam.transform.localPosition.z);
        }
        else if (!isMoveScreen)
        {
           ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x,
                                       Mathf.Lerp(ProfileCam.transform.localPosition.y, 0, 0.25f),
                                       ProfileCam.transform.localPosition.z);
        }
        
        #endregion
        
        #region Manage Keyboard

        #region Time 

        // Flips the cursor each time _PGS.CURSOR_SPEED seconds have passed since dt.
        if (dt.AddSeconds(_PGS.CURSOR_SPEED) < DateTime.UtcNow)
        {
            isCursor = !isCursor;
            dt = DateTime.UtcNow;
        }

        #endregion

         #region isFirstName

        if (isFirstName && keyboard.active)
        {
            // Caps input at 15 characters by truncating the keyboard's own text.
            if (keyboard.text.Length > 15)
            { keyboard.text = keyboard.text.Substring(0, 15); }

            // The cursor glyph is added only to the TextMesh, never to the static, so the stored
            // name stays clean.
            FirstName = keyboard.text;
            if (isCursor)
            { TMFirstName.text = FirstName + _PGS.Cursor; }
            else
            { TMFirstName.text = FirstName; } 
        }
        
        // When the keyboard reports done, the final text without a cursor is committed, focus ends
        // and the camera goes back down.
        if (isFirstName && keyboard.done)
        {
            string text = keyboard.text;
            TMFirstName.text = text;
            FirstName = text;
            isFirstName = false;
            isMoveScreen = false;
        }

        #endregion

        #region isLastName

        if (isLastName && keyboard.active)
        {
            if (keyboard.text.Length > 15)
            { keyboard.text = keyboard.text.Substring(0, 15); }

            LastName = keyboard.text;
            if (isCursor)
            { TMLastName.text = LastName + _PGS.Cursor; }
            else
            { TMLastName.text = LastName; }
        }
        
        if (isLastName && keyboard.done)
        {
            string text = keyboard.text;
            TMLastName.text = text;
            LastName = text;
            isLastName = false;
            isMoveScreen = false;
        }

        #endregion

        #region isOldPassword

        // The mask is rebuilt every frame from the keyboard text. Five typed characters show as
        // "*****", plus the cursor during the on phase of the blink.
        if (isOldPassword && keyboard.active)
        {
            TMOldPassword.text = string.Empty;
            tempText = string.Empty;
            if (keyboard.text.Length > 15)
            { keyboard.text = keyboard.text.Substring(0, 15); }

            OldPassword = keyboard.text;
            for (int i = 0; i < OldPassword.Length; i++)
            { tempText += "*"; }
            if (isCursor)
            { TMOldPassword.text = tempText + _PGS.Cursor; }
            else
            { TMOldPassword.text = tempText; }
        }

        if (isOldPassword && keyboard.done)
        {
            OldPassword = keyboard.text;
            isOldPassword = false;
            isMoveScreen = false;

            // An empty entry brings back the "********" placeholder with FontMat[0]; otherwise
            // FontMat[1] stays.
            if (string.IsNullOrEmpty(keyboard.text))
            {
                TMOldPassword.text = "********";
                TMOldPassword.gameObject.GetComponent<Renderer>().material = FontMat[0];
            }
            else
                TMOldPassword.gameObject.GetComponent<Renderer>().material = FontMat[1];
            
        }

        #endregion

        #region isNewPassword

        // Same masking and length cap as the old-password block, writing to NewPassword.
        if (isNewPassword && keyboard.active)
        {
            TMNewPassword.text = string.Empty;
            tempText = string.Empty;
            if (keyboard.text.Length > 15)
            { keyboard.text = keyboard.text.Substring(0, 15); }

            NewPassword = keyboard.text;
            for (int i = 0; i < NewPassword.Length; i++)
            { tempText += "*"; }
            if (isCursor)
            { TMNewPassword.text = tempText + _PGS.Cursor; }
            else
            { TMNewPassword.text = tempText; }
        }

        if (isNewPassword && keyboard.done)
        {
            NewPassword = keyboard.text;
            isNewPassword = false;
            isMoveScreen = false;

             if (string.IsNullOrEmpty(keyboard.text))
            {
                TMNewPassword.text = "********";
                TMNewPassword.gameObject.GetComponent<Renderer>().material = FontMat[0];
            }
            else
                TMNewPassword.gameObject.GetComponent<Renderer>().material = FontMat[1];
            
        }

        #endregion

        #region isRetypeNewPassword

        // Same masking and length cap as the old-password block, writing to RetypePassword.
        if (isRetypeNewPassword && keyboard.active)
        {
            TMRetypePassword.text = string.Empty;
            tempText = string.Empty;
            if (keyboard.text.Length > 15)
            { keyboard.text = keyboard.text.Substring(0, 15); }

            RetypePassword = keyboard.text;
            for (int i = 0; i < RetypePassword.Length; i++)
            { tempText += "*"; }
            if (isCursor)
            { TMRetypePassword.text = tempText + _PGS.Cursor; }
            else
            { TMRetypePassword.text = tempText; }
        }

        if (isRetypeNewPassword && keyboard.done)
        {
            RetypePassword = keyboard.text;
            isRetypeNewPassword = false;
            isMoveScreen = false;
             if (string.IsNullOrEmpty(keyboard.text))
            {
                TMRetypePassword.text = "********";
                TMRetypePassword.gameObject.GetComponent<Renderer>().material = FontMat[0];
            }
            else
                TMRetypePassword.gameObject.GetComponent<Renderer>().material = FontMat[1];
            
        }

        #endregion

        #region Keyboard Status
        // Any way the keyboard closes, including by the system, sends the camera back down, even
        // if no done state was seen.
        if (keyboard != null)
        {
            if (!keyboard.active)
            {
                isMoveScreen = false;
            }
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Raises CloseButtonCall first, then hides the whole panel and clears the shared
    /// _PGS.IsProfileOn flag.
    /// </summary>
    public void OffProfile()
    {
        if (CloseButtonCall != null)
            CloseButtonCall();
        Profile.SetActiveRecursively(false);
        _PGS.IsProfileOn = false;
    }

    /// <summary>
    /// Sets _PGS.IsProfileOn, activates the panel and the read-only group, then hides buttons based
    /// on login status and RegType.
    /// </summary>
    public void OnProfile()
    {
        _PGS.IsProfileOn = true;
        Profile.active = true;
        GroupProfileInfo.SetActiveRecursively(true);

        if (!IsCloseButton)
        {
            PInfoCloseButton.SetActiveRecursively(false);
            PInfoEditCloseButton.SetActiveRecursively(false);
        }

        if (_PGS.CurrentProfile.Status != _PGS.ProfileStatus.Logout.ToString())
        {
            ButtonSignUp.SetActiveRecursively(false); ButtonLogin.SetActiveRecursively(false);

            if (_PGS.CurrentProfile.RegType != "EMail")
            {
                ButtonEditProfile.SetActiveRecursively(false);
                ButtonChangeProfile.transform.localPosition = new Vector3(0, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
            }
        }
        else
        {
            ButtonEditProfile.SetActiveRecursively(false);
            ButtonChangeProfile.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Sets the profile picture, either from the network or from the cached file in
    /// persistentDataPath.
    /// </summary>
    public IEnumerator GetPhoto(string url)
    {
        // The IsPhotoDownloaded flag chooses the path. Profile switches clear it, so the next
        // profile downloads its own picture.
        if (!_PGS.CurrentProfile.IsPhotoDownloaded)
        {
            WWW www = new WWW(url);
            // Yielding the WWW pauses the coroutine until the request finishes; Update keeps
            // running in the meantime.
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("No Error");
                // The bytes are written to a fixed file name that replaces the previous photo, and
                // the profile records the path and URL before saving.
                File.WriteAllBytes(Application.persistentDataPath + "/ProfilePhoto.jpg", www.bytes);
                _PGS.CurrentProfile.PhotoPath = Application.persistentDataPath + "/ProfilePhoto.jpg";
                _PGS.CurrentProfile.PhotoUrl = url;
                _PGS.CurrentProfile.IsPhotoDownloaded = true;
                _PGS.SavePlayerPrefabs();

                Texture2D tex = new Texture2D(0, 0);
                byte[] imageData = File.ReadAllBytes(_PGS.CurrentProfile.PhotoPath);
                if (imageData != null)
                {
                    tex.LoadImage(imageData);
                    ProfilePictureMat.mainTexture = tex;
                }
            }
            else
            {
                // On error the default picture set in Start stays, and IsPhotoDownloaded stays
                // false, so a later Start tries the download again.
                Debug.Log("Error : " + www.error);
            }
        }
        else
        {
            // Cached path: expects the file at PhotoPath to exist, because File.ReadAllBytes
            // throws if it does not.
            Texture2D tex = new Texture2D(0, 0);
            byte[] imageData = File.ReadAllBytes(_PGS.CurrentProfile.PhotoPath);
            if (imageData != null)
            {
                tex.LoadImage(imageData);
                ProfilePictureMat.mainTexture = tex;
            }
        }
    }
}
