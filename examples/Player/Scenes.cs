// The scenes of the game, built as objects (Unity keeps them in scene files, which the game does not have).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene with the objects, names, tags and field values that the game's code looks for.
/// A tapped object carries the name (and, where the code compares tags, the tag) that the code tests.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers each builder under its scene number and name; all five are registered before Main
    /// loads the first scene.
    /// </summary>
    public static void RegisterAll()
    {
        Host.RegisterScene(0, "Scenec0", Scene0);
        Host.RegisterScene(1, "mainmenu", MainMenu);
        Host.RegisterScene(2, "TillingGame", TillingGame);
        Host.RegisterScene(3, "StartProfileUI", StartProfileUI);
        Host.RegisterScene(4, "ModeSelection", ModeSelection);
    }

    // ---------------------------------------------------------------- scene 0: startup
    static void Scene0()
    {
        // The start-up components all go on one object, 00_ScriptObject_SS, and PGS gets the
        // tagged main camera and the scene to load next, ModeSelection.
        Camera cam = Cam("Main Camera", null, -10, "MainCamera");
        GameObject ss = Obj("00_ScriptObject_SS");
        ss.AddComponent<AudioSource>();
        PGS pgs = ss.AddComponent<PGS>();
        pgs.NextScene = "ModeSelection";
        pgs.Cam = cam;
        ss.AddComponent<SGS>();
        // Wire gives SFXController's unset public fields placeholder objects under the script
        // object.
        Wire(ss.AddComponent<SFXController>(), ss);
        initAds ads = ss.AddComponent<initAds>();
        ads.ChartBoostAppID = "YOUR_CHARTBOOST_APP_ID";
        ads.CharboostSignature = "YOUR_CHARTBOOST_SIGNATURE";
        ss.AddComponent<StoreEvent>();
        ss.AddComponent<InApp_Events>();
        ss.AddComponent<PatternPosition>();
        // ChangeScene holds three scene names in this order.
        ss.AddComponent<ChangeScene>().SceneName = new[] { "ModeSelection", "mainmenu", "TillingGame" };
        ss.AddComponent<AudioA>();
        // ProcessWithoutAccess is a child of the script object, and its Processing text carries an
        // Animation.
        GameObject bar = Obj("ProcessWithoutAccess", ss);
        Text("Processing", "Please wait...", bar).gameObject.AddComponent<Animation>();
        Text("Title", "Color Contagious", null);
    }

    // ---------------------------------------------------------------- log-in / sign-up
    static void StartProfileUI()
    {
        // CreateProfile sits on the profile camera and gets that camera in its ProfileCam field,
        // as ProfileSettings does below.
        Camera cam = Cam("ProfileCam", null, -10, "MainCamera");
        CreateProfile cp = cam.gameObject.AddComponent<CreateProfile>();
        cp.ProfileCam = cam;
        // The login and sign-up panels are both children of ScreenLayout, and ProfileSettings gets
        // all three objects.
        GameObject layout = Obj("ScreenLayout");
        GameObject login = Obj("LoginParent", layout);
        GameObject signup = Obj("SignUpParent", layout);
        ProfileSettings ps = Obj("ProfileSettings").AddComponent<ProfileSettings>();
        ps.ProfileCam = cam;
        ps.ScreenLayout = layout;
        ps.LoginParent = login;
        ps.IsCloseButton = true;
        ps.SignUpParent = signup;

        ps.MLLoginTitle = Text("MLLoginTitle", "LOG IN", login);
        ps.MLEMailLIHeading = Text("MLEMailLIHeading", "EMAIL ID", login);
        // Field returns the text; the background of the same name is made just before it, so each
        // form field is two objects under one name.
        cp.EMailIDLI = Field("BGEMailLI", "VALID EMAIL ID", login);
        ps.MLPasswordLIHeading = Text("MLPasswordLIHeading", "PASSWORD", login);
        cp.PasswordLI = Field("BGPasswordLI", "********", login);
        ps.MLForgetLink = Text("05_ForgetPassword", "Forgot password?", login);
        ps.MLLoginButton = Text("06_Log In", "LOG IN", login);
        ps.MLORText = Text("MLORText", "OR", login);
        // These buttons are kept in no field; only their names and labels reach the game.
        Button("10_FacebookLogin", login, "Log in with Facebook");
        ps.MLRegisterLaterButton = Text("11_RegisterLetter", "REGISTER LATER", login);
        ps.MLNoteText = Text("MLNoteText", "Not a member yet?", login);
        ps.MLFreeSignupLink = Text("02_Note", "SIGN UP FREE", login);
        ps.CloseLogin = Button("10_CloseButton", login, "X");
        Button("14_GarviZoLogo", login);

        ps.MLSignupTitle = Text("MLSignupTitle", "SIGN UP", signup);
        ps.MLFirstNameHeading = Text("MLFirstNameHeading", "FIRST NAME", signup);
        cp.FirstNameSU = Field("BGFName", "FIRST NAME", signup);
        ps.MLLastNameHeading = Text("MLLastNameHeading", "LAST NAME", signup);
        cp.LastNameSU = Field("BGLName", "LAST NAME", signup);
        ps.MLEMailSUHeading = Text("MLEMailSUHeading", "EMAIL ID", signup);
        cp.EMailIDSU = Field("BGEMail", "VALID EMAIL ID", signup);
        ps.MLPasswordSUHeading = Text("MLPasswordSUHeading", "PASSWORD", signup);
        cp.PasswordSU = Field("BGPassword", "********", signup);
        ps.MLRetypePasswordSUHeading = Text("MLRetypePasswordSUHeading", "RETYPE PASSWORD", signup);
        cp.RetypePasswordSU = Field("BGRetypePassword", "********", signup);
        ps.MLBackButton = Text("08_Back", "BACK", signup);
        ps.MLSubmitButton = Text("09_Submit", "SUBMIT", signup);
        ps.CloseCreateProfile = Button("15_CloseButton", signup, "X");
        // Wire runs after every explicit assignment because it fills only fields still null; its
        // placeholders go under ScreenLayout.
        Wire(cp, layout);
    }

    // ---------------------------------------------------------------- mode screen
    static void ModeSelection()
    {
        Cam("Main Camera", null, -10, "MainCamera");
        SelectMode sm = Obj("ModeSelection").AddComponent<SelectMode>();
        Text("Heading", "SELECT MODE", null);
        // Each mode button is named and tagged with its mode and becomes SelectMode's classic or
        // pattern field.
        sm.classic = Button("Classic", null, "Classic", "Classic");
        sm.pattern = Button("Pattern", null, "Pattern", "Pattern");
        Wire(sm, null);
    }

    // ---------------------------------------------------------------- main menu
    static readonly string[] menuButtons = { "playgame", "resume", "newgame", "howtoplay", "highscore", "share", "moregames", "store", "profile", "mainmenu" };
    /// <summary>
    /// Store buttons take the lower-case "_butt" suffix and menu buttons "_Butt"; MenuButton builds
    /// the field name from it, so each must match MainMenu_cs's spelling.
    /// </summary>
    static readonly string[] storeButtons = { "RemoveAds", "tenmoves", "twentyfivemoves", "RestorePurchase" };
    /// <summary>
    /// Every name given to MenuButton must be a key here, or the lookup throws
    /// KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, string> labels = new Dictionary<string, string> {
        { "playgame", "Play Game" }, { "resume", "Resume" }, { "newgame", "New Game" }, { "howtoplay", "How To Play" },
        { "highscore", "High Score" }, { "share", "Share" }, { "moregames", "More Games" }, { "store", "Store" },
        { "profile", "Profile" }, { "mainmenu", "Main Menu" }, { "RemoveAds", "Remove Ads" }, { "tenmoves", "10 Moves" },
        { "twentyfivemoves", "25 Moves" }, { "RestorePurchase", "Restore Purchase" }, { "Challengefriend", "Challenge Friend" },
        { "sound", "Sound" }, { "point", "Buy with points" }, { "yes", "Yes" }, { "no", "No" }, { "nextlevel", "Next Level" },
        { "retry_N", "Retry" }, { "retry_G", "Retry" } };

    static void MainMenu()
    {
        Camera cam = Cam("Main Camera", null, -10, "MainCamera");
        // camreolution gets the main camera in its mainCam field.
        cam.gameObject.AddComponent<camreolution>().mainCam = cam;
        MainMenu_cs mm = Obj("MainMenu").AddComponent<MainMenu_cs>();
        GameObject menu = Obj("Menu");
        // Each window's root object is also stored in the MainMenu_cs field of the same name.
        GameObject popup = Obj("popup");
        GameObject hiscore = Obj("hiscore");
        GameObject hooplay = Obj("hooplay");
        GameObject storePopUp = Obj("StorePopUp");
        mm.popup = popup; mm.hiscore = hiscore; mm.hooplay = hooplay; mm.StorePopUp = storePopUp;
        // For "playgame" this sets playgame_Butt to the tagged button and playgame to its "Play
        // Game" label.
        foreach (string b in menuButtons) MenuButton(mm, b, menu, "_Butt");
        foreach (string b in storeButtons) MenuButton(mm, b, storePopUp, "_butt");
        MenuButton(mm, "Challengefriend", hiscore, "_Butt");
        // mm.mainmenu was set by the menu loop above, so this line must follow it.
        mm.mainmeni = mm.mainmenu.GetComponent<exSpriteFont>();
        mm.lead = Button("Leaderbroad", hiscore, "Leaderboard", "Leaderbroad");
        mm.close = Button("close", popup, "Close", "close");
        mm.playerName = Font("playerName", "", hiscore);
        mm.playerScore = Font("playerScore", "", hiscore);
        mm.purchasedMove = Font("purchasedMove", "", storePopUp);
        mm.removeAdPurchase = Font("removeAdPurchase", "0.99 %", storePopUp);
        mm.HowtoPlayClassic = Font("HowtoPlayClassic", "Classic: tap a colour to flood the board from the top-left cell; fill it before the moves run out.", hooplay).gameObject;
        mm.howtoplayPattern = Font("howtoplayPattern", "Pattern: the pattern cells keep their colour; give the whole board the corner's colour.", hooplay).gameObject;
        mm.Anibut = Obj("Anibut", menu);
        mm.AndroidApp_Auth_key = "YOUR_ANDROID_APP_AUTH_KEY";
        mm.LeaderBoardID = "LEADERBOARD_ID_PLACEHOLDER";

        BackButton back = Obj("BackButton").AddComponent<BackButton>();
        // One object is both BackButton's BackButtB and the menu's Back_Button.
        back.BackButtB = mm.Back_Button = Button("Back_butt", null, null, "Back_butt");
        // The Back label is a child of the back button and has the same name.
        back.Back = Font("Back_butt", "Back", back.BackButtB).gameObject;
        Wire(back, null);

        ProfileMainMenu pm = Obj("ProfileMainMenu").AddComponent<ProfileMainMenu>();
        mm.ProfileMenuSetting = pm;
        pm.ProfileCam = cam;
        pm.IsCloseButton = true;
        // The profile view holds three groups, info, edit and dialog, each a child of Profile.
        GameObject profile = pm.Profile = Obj("Profile");
        GameObject info = pm.GroupProfileInfo = Obj("GroupProfileInfo", profile);
        pm.TMProfileName = Text("TMProfileName", "", info);
        pm.TMProfileEmailId = Text("TMProfileEmailId", "", info);
        pm.ButtonEditProfile = Button("04_EditProfile", info, "EDIT PROFILE");
        pm.ButtonChangeProfile = Button("05_ChangeProfile", info, "CHANGE PROFILE");
        pm.ButtonSignUp = Button("06_Sign Up", info, "SIGN UP");
        pm.ButtonLogin = Button("07_Log In", info, "LOG IN");
        pm.PInfoCloseButton = Button("08_CloseButton", info, "X");
        GameObject edit = pm.GroupEditProfileInfo = Obj("GroupEditProfileInfo", profile);
        pm.MLEditProfileTitle = Text("MLEditProfileTitle", "EDIT PROFILE", edit);
        pm.TMFirstName = Field("BGFName", "", edit);
        pm.TMLastName = Field("BGLName", "", edit);
        pm.MLChangePasswordText = Text("MLChangePasswordText", "CHANGE PASSWORD", edit);
        pm.TMOldPassword = Field("BGOPassword", "********", edit);
        pm.TMNewPassword = Field("BGNPassword", "********", edit);
        pm.TMRetypePassword = Field("BGRTNPassword", "********", edit);
        Button("10_Confirm", edit, "CONFIRM");
        Button("11_Cancel", edit, "CANCEL");
        pm.PInfoEditCloseButton = Button("12_CloseButton", edit, "X");
        GameObject dialog = pm.ProfileDialogBox = Obj("ProfileDialogBox", profile);
        pm.TMDialogBoxText = Text("TMDialogBoxText", "", dialog);
        Button("05_Proceed", dialog, "PROCEED");
        Button("04_Back", dialog, "BACK");
        // Wire(pm, profile) puts ProfileMainMenu's remaining placeholders under Profile; the
        // menu's skip list leaves its five named fields unset.
        Wire(pm, profile);
        Wire(mm, menu, "bumpo", "rumpo", "tempo", "tempol", "temposelec");

        Obj("INICShare").AddComponent<SocialShare>();
        InApp_purchase iap = Obj("InApp_purchase").AddComponent<InApp_purchase>();
        // Its four buttons index four products; the store's three and one that Google Play does not know.
        iap.product_IDs = new[] { StoreEvent.REMOVE_AD_ID, StoreEvent.TEN_MOVES_ID, StoreEvent.TWENTY_FIVE_MOVES_ID, "com.garvizo.colorcontagious.14000coins" };
        // Index 0 of product_IDs is REMOVE_AD_ID, the remove-ads product.
        iap.Remove_ads_IDno = 0;

        // The windows and the two profile groups start inactive with their children, so show lists
        // none of their texts until they are activated.
        foreach (GameObject go in new[] { popup, hiscore, hooplay, storePopUp, info, edit })
            go.SetActiveRecursively(false);
    }

    // A main-menu button: the pressed object is named after the tag the code compares and is the X_Butt
    // field (the code switches on that name); its label is a second object of that name (found after the
    // button, which comes first), the field X.
    static void MenuButton(Component owner, string name, GameObject parent, string suffix)
    {
        // The button is both named and tagged with the name and gets no label of its own; the
        // label is a second object.
        GameObject b = Button(name, parent, null, name);
        Set(owner, name + suffix, b);
        // Set throws when MainMenu_cs has no public field of that name, with or without the
        // suffix.
        Set(owner, name, Font(name, labels[name], parent).gameObject);
    }

    // ---------------------------------------------------------------- the game board
    static void TillingGame()
    {
        // Z_camera is built without Cam, so its position is left as the object starts; it carries
        // the Camera that Tiller gets as cams, and Tiller itself.
        GameObject z = Obj("Z_camera");
        Camera cams = z.AddComponent<Camera>();
        z.tag = "MainCamera";
        // The game-over window opens from an event of the camera's "Bouncer_in" animation.
        AnimationClip bounce = new AnimationClip();
        // The event fires half a second into the clip and calls Gameovers on the camera's object.
        bounce.AddEvent(new AnimationEvent { functionName = "Gameovers", time = 0.5f });
        z.GetComponent<Animation>().AddClip(bounce, "Bouncer_in");
        Camera camera2 = Cam("Camera2", null, -10, null);
        // Camera2 sees the buttons at x = 0, Camera3 the windows at x = 20, Z_camera the board at (100.., 100..):
        // a tap goes through the camera that sees the object, and the other cameras' rays miss it.
        Camera camera3 = Cam("Camera3", null, -10, null);
        camera3.transform.position = new Vector3(20, 0, -10);
        // Tiller gets all three cameras, and camreolutionTiling gets Camera2 and Camera3.
        Tiller t = z.AddComponent<Tiller>();
        t.cams = cams; t.camera2 = camera2; t.camera3 = camera3;
        camreolutionTiling ct = Obj("camreolutionTiling").AddComponent<camreolutionTiling>();
        ct._ZYCam = camera2; ct.thirdCamera = camera3;

        // Pallan and colors go through Host.Prefab; Pallan gets Logic, the component whose
        // colornumber Show.Colour reads from board cells.
        GameObject pallan = Host.Prefab(Obj("Pallan"));
        pallan.AddComponent<Logic>();
        t.Pallan = pallan;

        GameObject header = t.Header = Obj("Header");
        header.transform.position = new Vector3(0, 3.5f, 0);
        Text("ScoreLabel", "Score", header); t.score_T = Font("score_T", "0", header);
        Text("MovesLabel", "Moves", header); t.moves_T = Font("moves_T", "00", header);
        Text("LevelLabel", "Level", header); t.levls = Font("levls", "01", header);
        t.purchasedmoves = Font("purchasedmoves", "0", header);
        t.Extram_text = Text("Extram_text", "Extra Moves", header).gameObject;
        t.Extram_T = Font("Extram_T", "0", header);
        GameObject buttons = t.Buttons = Obj("Buttons");
        buttons.transform.position = new Vector3(0, -3.5f, 0);
        // All six colour buttons share the tag Buttoner and differ by name; the label drops the
        // leading digit, so "1Red" shows "Red".
        foreach (string c in new[] { "1Red", "2Cyan", "3Green", "4Magenta", "5Blue", "6Yellow" })
            Button(c, buttons, c.Substring(1), "Buttoner");
        // This sets t.mainmenu_Butt to a button named mainmenu and tagged Mainmenu, and t.mainmenu
        // to its "Main Menu" label.
        GameButton(t, "mainmenu", "mainmenu", header, "Mainmenu", "Main Menu");
        GameButton(t, "sound", "sound", header, "Sound", "Sound");
        GameButton(t, "store", "store", header, "store", "Store");
        t.soundicon = Obj("soundicon", header);

        GameObject popup = t.popup = Obj("popup");
        GameObject over = t.gameoverwindow = Obj("gameoverwindow");
        t.gamecongarts = Font("gamecongarts", "", over);
        t.scorefont = Font("scorefont", "", over);
        t.retry_G = Button("retry_G", over, "Retry", "retry_G");
        // Both result windows hold an object named retry; each window's own is the Tiller field
        // with its _G or _N suffix.
        t.retry_Butt_G = Obj("retry", over);
        GameButton(t, "share", "share", over, "share", "Share");
        // t.share was set by the GameButton call just above, so the order matters; t.point in the
        // store works the same way.
        t.shre = t.share.GetComponent<exSpriteFont>();
        GameObject next = t.nestleve = Obj("nestleve");
        t.nextlevel_movefon = Font("nextlevel_movefon", "", next);
        Text("SavedMovesLabel", "Saved moves", next); t.savedmoves = Font("savedmoves", "", next);
        GameButton(t, "nextlevel", "nextlevel", next, "nextlevel", "Next Level");
        t.retry_N = Button("retry_N", next, "Retry", "retry_N");
        t.retry_Butt_N = Obj("retry", next);
        GameObject inapp = t.Inapp = Obj("Inapp");
        Text("StoreTitle", "Store", inapp);
        GameButton(t, "RemoveAds", "RemoveAds", inapp, "RemoveAds", "Remove Ads");
        t.removeAdPurchase = Font("removeAdPurchase", "0.99 %", inapp);
        // For the two move packs the tag is the price, and the label shows the price after the
        // count.
        GameButton(t, "tenmoves", "tenmoves", inapp, "0.99", "10 Moves 0.99");
        GameButton(t, "twentyfivemoves", "twentyfivemoves", inapp, "1.99", "25 Moves 1.99");
        GameButton(t, "RestorePurchase", "RestorePurchase", inapp, "RestorePurchase", "Restore Purchase");
        GameButton(t, "point", "point", inapp, "point", "1 Move for points:");
        t.movesprice = Font("movesprice", "", inapp);
        t.pointtext = t.point.GetComponent<exSpriteFont>();
        Button("close", inapp, "Close", "close");
        GameObject alert = t.Alertme = Obj("Alertme");
        Text("AlertText", "Last move! Buy one more move for points?", alert);
        t.movesprice1 = Font("movesprice1", "", alert);
        GameButton(t, "yes", "yes", alert, "yes", "Yes");
        GameButton(t, "no", "no", alert, "no", "No");

        GameObject combo = t.comboanimation = Obj("comboanimation");
        t.combos = combo.AddComponent<exSpriteFont>();
        t.colors = Host.Prefab(Obj("colors"));
        t.zzzzz = Obj("zzzzz");
        // Wire runs last and leaves tempo and buttoncolo untouched; its placeholders have no
        // parent.
        Wire(t, null, "tempo", "buttoncolo");

        Obj("SYNONORShare").AddComponent<SocialShare>();
        Obj("gameplaymenu").AddComponent<gameplaymenu>();
        // Every window moves to x = 20, keeping its z, where Camera3 looks; Camera3 is in the list
        // too, so it is turned off with them.
        foreach (GameObject go in new[] { popup, over, next, inapp, alert, camera3.gameObject })
        {
            go.transform.position = new Vector3(20, 0, go.transform.position.z);
            go.SetActiveRecursively(false);
        }
    }

    // A game-board button: the pressed object (named as the code's name switch expects, tagged as its tag
    // test expects) is the X_Butt field; the label object is the field X.
    static void GameButton(Tiller t, string field, string name, GameObject parent, string tag, string label)
    {
        // The button is tagged as the code tests and carries no label; the label is the second
        // object of the same name, stored in the field without the _Butt suffix.
        GameObject b = Button(name, parent, null, tag);
        Set(t, field + "_Butt", b);
        Set(t, field, Font(name, label, parent).gameObject);
    }

    // ---------------------------------------------------------------- building blocks
    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // Parenting goes through the transform; with a null parent the object stays at the root.
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static Camera Cam(string name, GameObject parent, float z, string tag)
    {
        GameObject go = Obj(name, parent);
        // With no parent, (0, 0, z) is the world position; every call here passes no parent and a
        // z of -10.
        go.transform.position = new Vector3(0, 0, z);
        if (tag != null) go.tag = tag;
        return go.AddComponent<Camera>();
    }

    // A tappable object (a collider in Unity) with an optional label and tag.
    static GameObject Button(string name, GameObject parent, string label = null, string tag = null)
    {
        GameObject go = Obj(name, parent);
        if (tag != null) go.tag = tag;
        // Without a label the object gets no exSpriteFont, so Show.Texts prints nothing for it.
        if (label != null) go.AddComponent<exSpriteFont>().text = label;
        return go;
    }

    // A form field: its background, which the code tests by name, and its text under the same name, as a touch
    // on the text reaches the field; so show prints the name that tap takes.
    static TextMesh Field(string name, string text, GameObject parent)
    {
        // The background keeps no reference; only the text is returned for a field.
        Button(name, parent);
        return Text(name, text, parent);
    }

    static TextMesh Text(string name, string text, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        TextMesh tm = go.AddComponent<TextMesh>();
        tm.text = text;
        return tm;
    }

    static exSpriteFont Font(string name, string text, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        exSpriteFont f = go.AddComponent<exSpriteFont>();
        f.text = text;
        return f;
    }

    static void Set(object owner, string field, object value)
    {
        // Only public instance fields are found; a property, a private field or a misspelt name
        // throws ArgumentException naming the type and field, as a wrong suffix in MenuButton
        // would.
        FieldInfo f = owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
        if (f == null) throw new ArgumentException(owner.GetType().Name + " has no field " + field);
        f.SetValue(owner, value);
    }

    /// <summary>
    /// Fills every public field of a component that is still unset with a placeholder named after the
    /// field: objects, texts, cameras, blank materials and textures, and arrays sized as the code indexes
    /// them (two font materials, five button colours).
    /// </summary>
    static void Wire(Component c, GameObject parent, params string[] skip)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Skipped names are left as they are, null included.
            if (Array.IndexOf(skip, f.Name) >= 0) continue;
            object v = f.GetValue(c);
            Type t = f.FieldType;
            if (t == typeof(Material[]))
            {
                Material[] m = (Material[])v;
                // A null array or one shorter than two is replaced by two new slots; a longer
                // array is kept and only its null entries get blank materials, so an array of
                // three with slot 1 empty keeps all three and fills slot 1.
                if (m == null || m.Length < 2) m = new Material[2];
                for (int i = 0; i < m.Length; i++) if (m[i] == null) m[i] = new Material();
                f.SetValue(c, m);
                continue;
            }
            if (t == typeof(Color[]))
            {
                // A set array of five or more colours is kept; a null or shorter one is replaced
                // by red, green, cyan, magenta and yellow.
                if (v == null || ((Color[])v).Length < 5)
                    f.SetValue(c, new[] { Color.red, Color.green, Color.cyan, Color.magenta, Color.yellow });
                continue;
            }
            // Both array branches run even when the field is set; every other type is filled only
            // while null.
            if (v != null) continue;
            // Scene objects are made under the given parent and named after the field; field types
            // not listed here stay null.
            if (t == typeof(GameObject)) f.SetValue(c, Obj(f.Name, parent));
            else if (t == typeof(Transform)) f.SetValue(c, Obj(f.Name, parent).transform);
            else if (t == typeof(TextMesh)) f.SetValue(c, Text(f.Name, "", parent));
            else if (t == typeof(exSpriteFont)) f.SetValue(c, Font(f.Name, "", parent));
            else if (t == typeof(Renderer)) f.SetValue(c, Obj(f.Name, parent).GetComponent<Renderer>());
            else if (t == typeof(Camera)) f.SetValue(c, Cam(f.Name, parent, -10, null));
            else if (t == typeof(Material)) f.SetValue(c, new Material());
            else if (t == typeof(Texture) || t == typeof(Texture2D)) f.SetValue(c, new Texture2D(4, 4));
        }
    }
}
