/*
 * Drives the sign-up and login form built from 3D text labels. A click is raycast from ProfileCam,
 * and the name of the collider it hits picks one of seven fields; one shared on-screen keyboard
 * then feeds that field each frame until the keyboard closes. Typed values are copied into static
 * strings. Passwords are kept as plain text, while their labels show one asterisk per character
 * plus a blinking cursor character. While a field is being edited, IsMoveScreen and camYOffset
 * ease this object's local y toward a keyboard offset taken from _PGS, and back to zero
 * afterwards; all input is ignored while _PGS.IsUIAccess is false.
 */
using UnityEngine;
using System;
using IxlaVel.Gaming.Engine;

public class CreateProfile : MonoBehaviour
{
    //Camera setting for Editor
    public Camera ProfileCam;
    /// <summary>
    /// Both are reused on every click: ray is built from the click position, and hit receives the
    /// first collider the ray reaches within 100 units.
    /// </summary>
    private Ray ray;
    private RaycastHit hit;


    //Register User
    public TextMesh FirstNameSU;
    public TextMesh LastNameSU;
    public TextMesh EMailIDSU;
    public TextMesh PasswordSU;
    public TextMesh RetypePasswordSU;


    //Login User
    public TextMesh EMailIDLI;
    public TextMesh PasswordLI;


    //Editor Font Setting
    public Material[] FontMat;

    //Property for Forntend
    public static string FirstName = string.Empty;
    public static string LastName = string.Empty;
    public static string EMailID = string.Empty;
    public static string Password = string.Empty;
    public static string RetypePassword = string.Empty;
    /// <summary>
    /// A static flag read at the end of Update: while true, this object's local y eases toward
    /// camYOffset; while false, it eases back to zero. It is set when a field is selected and
    /// cleared when the keyboard reports done or is no longer active.
    /// </summary>
    public static bool IsMoveScreen = false;

    //For Mobile Keyboard
    public static TouchScreenKeyboard keyboard;
    /// <summary>
    /// At most one of these seven flags is true, because every raycast hit clears them all and at
    /// most one switch case then sets one. The flag that is set says which label the shared
    /// keyboard feeds. Since a flag is only set right after TouchScreenKeyboard.Open, keyboard is
    /// never null inside the per-field blocks.
    /// </summary>
    private bool isFirstNameSU = false;
    private bool isLastNameSU = false;
    private bool isEMailIDSU = false;
    private bool isPasswordSU = false;
    private bool isRetypePasswordSU = false;
    private bool isEMailIDLI = false;
    private bool isPasswordLI = false;

    /// <summary>
    /// Time of the last cursor toggle; selecting a field resets it, so the cursor restarts its
    /// blink phase.
    /// </summary>
    private DateTime cursorBlinkTime;
    /// <summary>
    /// When true, the cursor character is appended to the active label.
    /// </summary>
    private bool isCursor = false;
    /// <summary>
    /// Asterisk string for whichever password field is active, rebuilt each frame from the keyboard
    /// text. On the next hit it is written back to that field's label and cleared; all three
    /// password fields share it.
    /// </summary>
    private string passwordMask = string.Empty;

    /// <summary>
    /// Target local y while the keyboard is up, chosen per field from _PGS.CamYKeyboard and
    /// _PGS.CamYOffsetKeyboard.
    /// </summary>
    private float camYOffset = 0;


    void Start()
    {
    }


    /// <summary>
    /// Runs once per frame in this order: click handling, camera easing, cursor blink, the block
    /// for the active field, and finally a check that releases the camera once the keyboard is no
    /// longer active. Click handling comes first, so a field picked this frame is already fed from
    /// the keyboard in the same frame.
    /// </summary>
    void Update()
    {
        // False while _PGS.ProgressIndicator(true) has the progress bar up; no click, easing,
        // blinking or typing is handled then.
        if (!_PGS.IsUIAccess)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
                                          
            // A click that hits no collider within 100 units leaves the current field active. Any
            // hit, even on an object that matches no case below, first closes the current field.
            if (Physics.Raycast(ray, out hit, 100))
            {
                string name = hit.collider.name;


                //for un-press event
                if (isPasswordSU)
                {
                    // Restores the label of the password field being left: the asterisks without
                    // the cursor if something was typed, or the eight-asterisk placeholder if not.
                    // FontMat[0] is the placeholder material and FontMat[1] the one for entered
                    // text, so FontMat needs at least two entries.
                    if (string.IsNullOrEmpty(passwordMask))
                    {
                        PasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                        PasswordSU.text = "********";
                    }
                    else
                    {
                        PasswordSU.text = passwordMask;
                    }
                    passwordMask = string.Empty;
                }

                // Same restore for the retype field. Sharing passwordMask works because only one
                // password flag can be set at a time.
                if (isRetypePasswordSU)
                {
                    if (string.IsNullOrEmpty(passwordMask))
                    {
                        RetypePasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                        RetypePasswordSU.text = "********";
                    }
                    else
                    {
                        RetypePasswordSU.text = passwordMask;
                    }
                    passwordMask = string.Empty;
                }

                if (isPasswordLI)
                {
                    if (string.IsNullOrEmpty(passwordMask))
                    {
                        PasswordLI.gameObject.GetComponent<Renderer>().material = FontMat[0];
                        PasswordLI.text = "********";
                    }
                    else
                    {
                        PasswordLI.text = passwordMask;
                    }
                    passwordMask = string.Empty;
                }

                //check for empty
                FirstNameSU.text = FirstNameSU.text.Trim(_PGS.Cursor);
                // Trimming strips the cursor character from either end, so a label left mid-blink
                // does not keep it. A label that ends up empty gets its placeholder back. These
                // checks run on every hit for all four text labels, not only the one being left.
                if (string.IsNullOrEmpty(FirstNameSU.text))
                {
                    FirstNameSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                    FirstNameSU.text = "FIRST NAME";
                }
                LastNameSU.text = LastNameSU.text.Trim(_PGS.Cursor);
                if (string.IsNullOrEmpty(LastNameSU.text))
                {
                    LastNameSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                    LastNameSU.text = "LAST NAME";
                }
                EMailIDLI.text = EMailIDLI.text.Trim(_PGS.Cursor);
                if (string.IsNullOrEmpty(EMailIDLI.text))
                {
                    EMailIDLI.gameObject.GetComponent<Renderer>().material = FontMat[0];
                    EMailIDLI.text = "VALID EMAIL ID";
                }
                EMailIDSU.text = EMailIDSU.text.Trim(_PGS.Cursor);
                if (string.IsNullOrEmpty(EMailIDSU.text))
                {
                    EMailIDSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                    EMailIDSU.text = "VALID EMAIL ID";
                }

                // All flags are cleared before the switch, so a hit on any collider that matches
                // no case deselects every field.
                isFirstNameSU = false;
                isLastNameSU = false;
                isEMailIDSU = false;
                isPasswordSU = false;
                isRetypePasswordSU = false;
                isPasswordLI = false;
                isEMailIDLI = false;

               
                // The collider name decides the field. Each case plays the touch sound, opens a
                // new keyboard, seeds it with the label's text unless that text is the
                // placeholder, switches the label to FontMat[1] and sets the camera target.
                switch (name)
                {
                    case "BGFName":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
                        cursorBlinkTime = DateTime.UtcNow;
                        isFirstNameSU = true;
                        // The arguments after the keyboard type are autocorrection, multiline,
                        // secure and alert; the name fields open with all four off.
                        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, false, false);

                        // The placeholder is compared so it is never handed to the keyboard as
                        // real text: a label reading "abc" seeds the keyboard with "abc", while
                        // "FIRST NAME" seeds it with an empty string.
                        if (FirstNameSU.text == "FIRST NAME")
                            keyboard.text = FirstName = string.Empty;
                        else
                            keyboard.text = FirstName = FirstNameSU.text;

                        FirstNameSU.gameObject.GetComponent<Renderer>().material = FontMat[1];



                        IsMoveScreen = true;
                        // The name fields use the full CamYKeyboard offset.
                        camYOffset = _PGS.CamYKeyboard;
                        break;

                    case "BGLName":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
                        cursorBlinkTime = DateTime.UtcNow;
                        isLastNameSU = true;
                        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, false, false);

                        if (LastNameSU.text == "LAST NAME")
                            keyboard.text = LastName = string.Empty;
                        else
                            keyboard.text = LastName = LastNameSU.text;

                        LastNameSU.gameObject.GetComponent<Renderer>().material = FontMat[1];

                        IsMoveScreen = true;
                        camYOffset = _PGS.CamYKeyboard;
                        break;

                    case "BGEMail":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
                        cursorBlinkTime = DateTime.UtcNow;
                        isEMailIDSU = true;
                        // The email fields open the email keyboard type with secure set.
                        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.EmailAddress, false, false, true, false);
                        if (EMailIDSU.text == "VALID EMAIL ID")
                            keyboard.text = EMailID = string.Empty;
                        else
                            keyboard.text = EMailID = EMailIDSU.text;

                        EMailIDSU.gameObject.GetComponent<Renderer>().material = FontMat[1];


                        // The sign-up email and password fields subtract CamYOffsetKeyboard. With
                        // the 16:9 portrait values from _PGS (-4.4 and -1.6), the target is -4.4 -
                        // (-1.6) = -2.8, while the name fields go to -4.4.
                        camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;
                        IsMoveScreen = true;
                        break;

                    case "BGPassword":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
                        cursorBlinkTime = DateTime.UtcNow;
                        isPasswordSU = true;
                        // Password fields are not seeded: the label and the keyboard both start
                        // empty, so selecting the field again discards what was typed there
                        // before.
                        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        PasswordSU.text = string.Empty;
                        PasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[1];


                        IsMoveScreen = true;
                        camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;
                        break;

                    case "BGRetypePassword":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
                        cursorBlinkTime = DateTime.UtcNow;
                        isRetypePasswordSU = true;
                        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        RetypePasswordSU.text = string.Empty;
                        RetypePasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[1];

                        IsMoveScreen = true;
                        camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;
                        break;

                    case "BGEMailLI":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
                        cursorBlinkTime = DateTime.UtcNow;
                        isEMailIDLI = true;
                        // The login email writes the same static EMailID as the sign-up email, so
                        // whichever of the two was edited last holds the value.
                        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.EmailAddress, false, false, true, false);

                        if (EMailIDLI.text == "VALID EMAIL ID")
                            keyboard.text = EMailID = string.Empty;
                        else
                            keyboard.text = EMailID = EMailIDLI.text;

                        EMailIDLI.gameObject.GetComponent<Renderer>().material = FontMat[1];
					
					

                        // The login fields use the full CamYKeyboard offset, like the name fields.
                        camYOffset = _PGS.CamYKeyboard;
                        IsMoveScreen = true;
                        break;

                    case "BGPasswordLI":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
                        cursorBlinkTime = DateTime.UtcNow;
                        isPasswordLI = true;
                        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        PasswordLI.text = string.Empty;
                        PasswordLI.gameObject.GetComponent<Renderer>().material = FontMat[1];

                        IsMoveScreen = true;
                        camYOffset = _PGS.CamYKeyboard;
                        break;

                    default:
                        break;
                }
            }
        }

        if (IsMoveScreen)
        {
            // Each frame covers 20% of the remaining distance. Moving from 0 toward -4.4, y goes
            // -0.88, -1.584, -2.147 and keeps closing in, with no fixed end frame.
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, camYOffset, 0.2f), transform.localPosition.z);
        }
        else if (!IsMoveScreen)
        {
            // The return eases y toward zero by the same 20% step and stops only once y is exactly
            // zero.
            if (transform.localPosition.y != 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 0, 0.2f), transform.localPosition.z);
            }
        }



        //For Cursor
        if (cursorBlinkTime.AddSeconds(_PGS.CURSOR_SPEED) < DateTime.UtcNow)
        {
            // With CURSOR_SPEED at 0.8, the cursor shows for about 0.8 s and hides for about 0.8
            // s. The check runs once per frame, so each phase can run up to one frame longer.
            isCursor = !isCursor;
            cursorBlinkTime = DateTime.UtcNow;
        }




        //Register for First Name
        if (isFirstNameSU)
        {
            if (keyboard.active)  //Do not put condition with && keybord.done
            {

                FirstNameSU.alignment = TextAlignment.Left;
                FirstNameSU.anchor = TextAnchor.MiddleLeft;

                // Writing the clipped text back to keyboard.text caps the keyboard itself, so a
                // 20-character paste keeps its first 18 characters both on the keyboard and in
                // FirstName.
                if (keyboard.text.Length > 18)
                {
                    keyboard.text = keyboard.text.Substring(0, 18);
                }

                FirstNameSU.GetComponent<Renderer>().material = FontMat[1];
                FirstName = keyboard.text;

                // The cursor is added to the label only in the visible blink phase; FirstName
                // itself never holds the cursor.
                if (!isCursor)
                    FirstNameSU.text = FirstName;
                else
                    FirstNameSU.text = FirstName + _PGS.Cursor;
            }
            // When the keyboard reports done, the typed text is committed, the field is deselected
            // and the camera is released. An empty result restores the placeholder in FontMat[0].
            if (isFirstNameSU && keyboard.done)
            {
                string text = keyboard.text;
                FirstNameSU.text = text;
                FirstName = text;
                isFirstNameSU = false;
                IsMoveScreen = false;

                if (string.IsNullOrEmpty(keyboard.text))
                {
                    FirstNameSU.text = "FIRST NAME";
                    FirstNameSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                }
                else
                {
                    FirstNameSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                }
            }
        }


        //Register for Last Name
        if (isLastNameSU)
        {
            // Same flow as the first-name block, with the same 18-character cap.
            if (keyboard.active)
            {
                LastNameSU.alignment = TextAlignment.Left;
                LastNameSU.anchor = TextAnchor.MiddleLeft;

                if (keyboard.text.Length > 18)
                {
                    keyboard.text = keyboard.text.Substring(0, 18);
                }

                LastNameSU.GetComponent<Renderer>().material = FontMat[1];
                LastName = keyboard.text;

                if (!isCursor)
                    LastNameSU.text = LastName;
                else
                    LastNameSU.text = LastName + _PGS.Cursor;
            }
            if (isLastNameSU && keyboard.done)
            {
                string text = keyboard.text;
                LastNameSU.text = text;
                LastName = text;
                isLastNameSU = false;
                IsMoveScreen = false;

                if (string.IsNullOrEmpty(keyboard.text))
                {
                    LastNameSU.text = "LAST NAME";
                    LastNameSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                }
                else
                {
                    LastNameSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                }
            }
        }


        //Register for EMailID
        if (isEMailIDSU)
        {
            if (keyboard.active)
            {
                EMailIDSU.alignment = TextAlignment.Left;
                EMailIDSU.anchor = TextAnchor.MiddleLeft;

                // Email fields allow up to 50 characters.
                if (keyboard.text.Length > 50)
                {
                    keyboard.text = keyboard.text.Substring(0, 50);
                }

                EMailIDSU.GetComponent<Renderer>().material = FontMat[1];
                EMailID = keyboard.text;

                if (!isCursor)
                    EMailIDSU.text = EMailID;
                else
                    EMailIDSU.text = EMailID + _PGS.Cursor;
            }
            if (isEMailIDSU && keyboard.done)
            {
                string text = keyboard.text;
                EMailIDSU.text = text;
                EMailID = text;
                isEMailIDSU = false;
                IsMoveScreen = false;

                if (string.IsNullOrEmpty(keyboard.text))
                {
                    EMailIDSU.text = "VALID EMAIL ID";
                    EMailIDSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                }
                else
                {
                    EMailIDSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                }
            }
        }


        //Register for Password
        if (isPasswordSU)
        {
            if (keyboard.active)
            {
                PasswordSU.alignment = TextAlignment.Left;
                PasswordSU.anchor = TextAnchor.MiddleLeft;

                // Passwords are capped at 15 characters. The label is rebuilt each frame as one
                // asterisk per character, so "abcd" shows "****", or "****" plus the cursor, while
                // Password holds the real text.
                const int NUM_CHAR_KEYBOARD_PASSWORD = 15;

                if (keyboard.text.Length > NUM_CHAR_KEYBOARD_PASSWORD)
                {
                    keyboard.text = keyboard.text.Substring(0, NUM_CHAR_KEYBOARD_PASSWORD);
                }

                Password = keyboard.text;

                PasswordSU.text = string.Empty;
                passwordMask = string.Empty;

                for (int i = 0; i < keyboard.text.Length; i++)
                {
                    passwordMask += "*";
                }

                if (!isCursor)
                    PasswordSU.text = passwordMask;
                else
                    PasswordSU.text = passwordMask + _PGS.Cursor;
            }
            if (isPasswordSU && keyboard.done)
            {
                Password = keyboard.text;
                isPasswordSU = false;
                IsMoveScreen = false;

                if (string.IsNullOrEmpty(keyboard.text))
                {
                    PasswordSU.text = "********";
                    PasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                }
                else
                {
                    PasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                }
            }
        }


        //Register for Repassword
        if (isRetypePasswordSU)
        {
            if (keyboard.active)
            {
                RetypePasswordSU.alignment = TextAlignment.Left;
                RetypePasswordSU.anchor = TextAnchor.MiddleLeft;


                const int NUM_CHAR_KEYBOARD_RETYPE_PASSWORD = 15;
                if (keyboard.text.Length > NUM_CHAR_KEYBOARD_RETYPE_PASSWORD)
                {
                    keyboard.text = keyboard.text.Substring(0, NUM_CHAR_KEYBOARD_RETYPE_PASSWORD);
                }

                // RetypePassword is kept apart from Password; nothing in this class compares the
                // two.
                RetypePassword = keyboard.text;

                RetypePasswordSU.text = string.Empty;
                passwordMask = string.Empty;
                for (int i = 0; i < keyboard.text.Length; i++)
                {
                    passwordMask += "*";
                }
                if (!isCursor)
                    RetypePasswordSU.text = passwordMask;
                else
                    RetypePasswordSU.text = passwordMask + _PGS.Cursor;
            }
            if (isRetypePasswordSU && keyboard.done)
            {
                RetypePassword = keyboard.text;
                isRetypePasswordSU = false;
                IsMoveScreen = false;

                if (string.IsNullOrEmpty(keyboard.text))
                {
                    RetypePasswordSU.text = "********";
                    RetypePasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[0];
                }
                else
                {
                    RetypePasswordSU.gameObject.GetComponent<Renderer>().material = FontMat[1];
                }
            }
        }


        //Login for EMailID
        if (isEMailIDLI)
        {
            if (keyboard.active)
            {
                EMailIDLI.alignment = TextAlignment.Left;
                EMailIDLI.anchor = TextAnchor.MiddleLeft;

                if (keyboard.text.Length > 50)
                {
                    keyboard.text = keyboard.text.Substring(0, 50);
                }

                EMailIDLI.GetComponent<Renderer>().material = FontMat[1];
                EMailIDLI.text = EMailID = keyboard.text;

                if (!isCursor)
                    EMailIDLI.text = EMailID;
                else
                    EMailIDLI.text = EMailID + _PGS.Cursor;
            }
            if (isEMailIDLI && keyboard.done)
            {
                string text = keyboard.text;
                EMailIDLI.text = text;
                EMailID = text;
                isEMailIDLI = false;
                IsMoveScreen = false;

                if (string.IsNullOrEmpty(keyboard.text))
                {
                    EMailIDLI.text = "VALID EMAIL ID";
                    EMailIDLI.gameObject.GetComponent<Renderer>().material = FontMat[0];
                }
                else
                {
                    EMailIDLI.gameObject.GetComponent<Renderer>().material = FontMat[1];
                }
            }
        }



        //Login for Password
        if (isPasswordLI)
        {
            if (keyboard.active)
            {
                PasswordLI.alignment = TextAlignment.Left;
                PasswordLI.anchor = TextAnchor.MiddleLeft;

                const int NUM_CHAR_KEYBOARD_PASSWORD_LI = 15;

                if (keyboard.text.Length > NUM_CHAR_KEYBOARD_PASSWORD_LI)
                {
                    keyboard.text = keyboard.text.Substring(0, NUM_CHAR_KEYBOARD_PASSWORD_LI);
                }

                // The login password writes the same static Password as the sign-up password
                // field.
                Password = keyboard.text;

                PasswordLI.text = string.Empty;
                passwordMask = string.Empty;

                for (int i = 0; i < keyboard.text.Length; i++)
                {
                    passwordMask += "*";
                }

                if (!isCursor)
                    PasswordLI.text = passwordMask;
                else
                    PasswordLI.text = passwordMask + _PGS.Cursor;
            }
            if (isPasswordLI && keyboard.done)
            {
                Password = keyboard.text;
                isPasswordLI = false;
                IsMoveScreen = false;

                if (string.IsNullOrEmpty(keyboard.text))
                {
                    PasswordLI.text = "********";
                    PasswordLI.gameObject.GetComponent<Renderer>().material = FontMat[0];
                }
                else
                {
                    PasswordLI.gameObject.GetComponent<Renderer>().material = FontMat[1];
                }
            }
        }

        // Covers a keyboard that closed without reporting done: the camera is released, but the
        // field flag stays set until the next hit. keyboard is static and null before any field is
        // opened, hence the null check.
        if (keyboard != null && !keyboard.active)
        {
            IsMoveScreen = false;
        }

    }
}
