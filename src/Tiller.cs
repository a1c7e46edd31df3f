/*
 * Runs one board of a colour flood puzzle on a square grid of cube objects, covering everything
 * from building or restoring the grid to scoring, level changes and the in-game store. Each cube's
 * colour is one of six rotations in rot_val, and the same colour is kept as an index in its Logic
 * component. A click on a colour button sets pallanRotation, and check() grows the owned region
 * from the top-left cube into neighbours whose rotation matches. Update polls input every frame,
 * rescans the region and calls Score(), which decides combos, win, game over and move spending.
 * Buttons use a two-step handshake: mouse-down sets tempo and starts a press animation whose end
 * sets Downevent, a matching mouse-up sets Upevent, and only with both does Update run the action.
 * Progress is kept per mode in SGS.CurrentTiller and PlayerPrefs, and the ResumeGame<mode> key (0,
 * 1 or 2) tells Start whether to build a fresh board, restore a saved one, or set up the next or
 * retried level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ColorContagious/Tiller")]
public class Tiller : MonoBehaviour
{
    /// <summary>
    /// Combo bonus built up during the current level. moveme adds each Combo to it, Score adds it
    /// to the level points, and newgame clears it.
    /// </summary>
    public int Combo1;
    public Texture Gameplay;
    public Texture2D hovero;
    /// <summary>
    /// Texture that reverse() puts back on a released button. hovero is the texture bouncy() shows
    /// while the button is pressed.
    /// </summary>
    public Texture2D original;
    public Texture ipad;
    public Texture iphone;
    /// <summary>
    /// Cube textures. newgame picks one by screen aspect ratio and resumegames picks one by exact
    /// screen height.
    /// </summary>
    public Texture iPad1tex;
    public Texture iPhoneTex;
    public Texture ipad3Tex;

    public GameObject success;
    /// <summary>
    /// Prefab that newgame and resumegames clone once per grid cell.
    /// </summary>
    public GameObject Pallan;
    public GameObject Extram_text;
    public GameObject zzzzz;
    public GameObject Buttons;
    /// <summary>
    /// Popup container. Every end window, store window and prompt is shown together with it on
    /// camera3.
    /// </summary>
    public GameObject popup;
    public GameObject gameoverwindow;
    public GameObject nestleve;
    public GameObject Inapp;
    /// <summary>
    /// Backdrop plane. Start centres it behind the board and scales it by planescale.
    /// </summary>
    public GameObject planebg;
    public GameObject effector;
    public GameObject Scoresystem;
    public GameObject Header;
    public GameObject tempo;
    /// <summary>
    /// Colour button pressed last. Mouse-down squeezes it with buttonmatrix(1), and a release over
    /// a camera2 collider widens it with buttonmatrix(1.4f) and clears it.
    /// </summary>
    public GameObject buttoncolo;
    /// <summary>
    /// Object that moveme instantiates at positioncol each time a combo is credited.
    /// </summary>
    public GameObject colors;
    public GameObject positioncol;
    /// <summary>
    /// Label objects that easetextmatrix moves with their buttons, matched through the name of the
    /// hit collider.
    /// </summary>
    public GameObject mainmenu;
    public GameObject store;
    public GameObject share;
    public GameObject sound;
    public GameObject soundicon;
    public GameObject comboanimation;
    public GameObject retry_N;
    public GameObject retry_G;
    public GameObject nextlevel;

    public Texture2D soundon;
    public Texture2D sounoff;

    /// <summary>
    /// Rotation of the colour the region currently owns. check() compares each neighbour's
    /// transform rotation with it using Unity's quaternion equality, so a cube joins only when its
    /// rotation matches this rot_val orientation.
    /// </summary>
    public Quaternion pallanRotation;

    /// <summary>
    /// Score label, written zero-padded to five digits; for example, 730 shows as 00730.
    /// </summary>
    public exSpriteFont score_T;
    public exSpriteFont moves_T;
    public exSpriteFont Extram_T;
    public exSpriteFont savedmoves;
    public exSpriteFont levls;
    public exSpriteFont combos;
    public exSpriteFont purchasedmoves;
    public exSpriteFont gamecongarts;
    public exSpriteFont shre;
    public exSpriteFont scorefont;
    public exSpriteFont nextlevel_movefon;


    /// <summary>
    /// Button scales used by bouncy(), paired by index with rot_val. Where a rotation turns the
    /// button a quarter turn about x, y and z swap; about y, x and z swap. Index 1 (90° about x)
    /// with (0.97, 0.5, 1) therefore keeps the same footprint as (0.97, 1, 0.5) unrotated.
    /// </summary>
    private Vector3[] box_scal;


    /// <summary>
    /// Cube objects indexed [row, column], with row 0 at the top; cell (i, j) is placed at (100 +
    /// j, 100 - i, 0). The array is static, so every instance shares it, and newgame and
    /// resumegames reallocate it.
    /// </summary>
    public static GameObject[,] box = null;
    /// <summary>
    /// Logic components of the same cells, index for index with box. SaveDetails and SetColorAgain
    /// re-read them from box.
    /// </summary>
    public Logic[,] box_s;
    /// <summary>
    /// Button meshes that bouncy, easematrix and reverse move and retexture, picked by the name of
    /// the hit collider.
    /// </summary>
    public GameObject mainmenu_Butt;
    public GameObject sound_Butt;
    public GameObject store_Butt;
    public GameObject retry_Butt_G;
    public GameObject retry_Butt_N;
    public GameObject share_Butt;
    public GameObject nextlevel_Butt;
    public GameObject tenmoves_Butt;
    public GameObject twentyfivemoves_Butt;
    public GameObject RemoveAds_Butt;
    public GameObject RestorePurchase_Butt;
    public GameObject point_Butt;
    public GameObject yes_Butt;
    public GameObject no_Butt;

    /// <summary>
    /// Prompt offering one move for points. purchaseatleastone opens it, and the yes and no buttons
    /// answer it.
    /// </summary>
    public GameObject Alertme;
    public GameObject tenmoves;
    public GameObject twentyfivemoves;

    public GameObject RemoveAds;
    public GameObject RestorePurchase;
    public GameObject point;
    public GameObject yes;
    public GameObject no;

    /// <summary>
    /// The six cube orientations. Slot k is colour k, because newgame builds a cube with rot_val[c]
    /// and sets its colornumber to c. The order is 0 magenta, 1 red, 2 cyan, 3 green, 4 yellow and
    /// 5 blue, as the colour buttons and traceme use it.
    /// </summary>
    private Quaternion[] rot_val;

    /// <summary>
    /// cams frames the board. camera2 is raycast for board-side buttons and camera3 for popup
    /// buttons; camera3 is switched on together with the popups.
    /// </summary>
    public Camera cams;
    public Camera camera2;
     public Camera camera3;

    /// <summary>
    /// Current level, counted from 1. Mode 0 finishes at 15 and mode 1 at
    /// PatternPosition.LevelsOfUpdate.Count.
    /// </summary>
    private int levels = 1;
    /// <summary>
    /// Free moves left in the level. At the end of Score a move is taken from here only when no
    /// extra moves are being spent, and purchased moves are used once this reaches 0.
    /// </summary>
    public int moves = 0;
    /// <summary>
    /// This field, firstextra and firstPurchase are snapshots taken near the end of Start. Score
    /// counts cells only once moves, extramoves or the purchased-moves label differ from them, so
    /// nothing scores before the first move.
    /// </summary>
    private int firstmove;
    /// <summary>
    /// Grid side used by every scan. newgame and resumegames copy it from levelshifter; mode 1
    /// pattern parsing sets it from the level entry, and resumegames then sets it back.
    /// </summary>
    public int noofcubes = 14;
    /// <summary>
    /// Grid side for the level, set by leveler. It is also the number of newly covered cells in one
    /// Score pass that triggers a combo.
    /// </summary>
    public int levelshifter;
    private int firstextra;
    /// <summary>
    /// Recomputed every frame as checks() &amp;&amp; once. Colour clicks therefore wait until every
    /// owned cube has settled and the level is still in play.
    /// </summary>
    public bool canclick = true;
    private int cubescovered;
    /// <summary>
    /// True while the level is in play. newgame sets it, and the first win or game over clears it,
    /// so that outcome fires once and Update stops rescanning.
    /// </summary>
    public bool once = true;
    public int extramoves = 0;
    /// <summary>
    /// Pending change in moves. A colour click decrements it, and the end of Score applies it to
    /// extra, free or purchased moves and sets it back to 0.
    /// </summary>
    private int turns;
    /// <summary>
    /// Score on display for the level. Score rebuilds it from scorer_final plus the level's cell
    /// points, combo and purchases.
    /// </summary>
    public int score_1 = 0;
    /// <summary>
    /// Level points from the last Score pass that found owned cells. nextlevels adds them to
    /// scorer_final.
    /// </summary>
    private int scorer = 0;
    /// <summary>
    /// Score banked before this level began. Score adds the level's points on top of it.
    /// </summary>
    private int scorer_final = 0;
    /// <summary>
    /// Score points spent on moves since an extra move was last spent; a purchase takes it off the
    /// shown score. prevReduce keeps the level's whole spend, which Score() subtracts. newgame()
    /// resets the tally to 0.
    /// </summary>
    public int reduced = 0;
    /// <summary>
    /// Colour index chosen last, saved with the board.
    /// </summary>
    public int colorvalue;
    /// <summary>
    /// Points per owned cell, set by leveler from 10 on the largest grids to 30 on the smallest.
    /// </summary>
    private int points;
    private int first_value = 0;
    private int second_value = 0;
    /// <summary>
    /// Covered-cell count from the previous Score pass. The difference from the current count
    /// drives combos.
    /// </summary>
    private int lasthappened = 0;
    /// <summary>
    /// Bonus of the combo just found: 20 points per cell gained in one pass.
    /// </summary>
    private int Combo = 0;
    /// <summary>
    /// Points spent on moves during this level. Score subtracts it; gameOver clears it, and
    /// NextLoadDetails clears it unless the last round was lost.
    /// </summary>
    private int prevReduce = 0;
    /// <summary>
    /// Banked score at level start, copied by newgame. Retries restore it and saves store it as
    /// precoreUpdate.
    /// </summary>
    private int prevscore = 0;
    private int prevextramoves = 0;
    private Ray ray;
    private int camposadjuster;
    /// <summary>
    /// newgame sets this false so that Score spends extra moves first. gameOver and nextlevels set
    /// it true once the level ends.
    /// </summary>
    public bool extramover = true;
    public  bool soundemute = false;
    /// <summary>
    /// True while a store, prompt or end window is up. A colour click is then ignored and no move
    /// is spent.
    /// </summary>
    public bool Storebool = false;
    /// <summary>
    /// Points price of one extra move, set per level by moveprice().
    /// </summary>
    public int moveprices;
    /// <summary>
    /// When set, newgame writes prevpurchasedmoves back into the purchased-moves preference and
    /// clears the flag.
    /// </summary>
    public bool purchasemove = false;
    private int prevpurchasedmoves = 0;
    private int firstPurchase = 0;
    /// <summary>
    /// Outcome of the round. gameovercondition is set on a loss or on final completion and
    /// nextcondition on an ordinary win; the main-menu button and OnApplicationPause read both to
    /// decide what to save.
    /// </summary>
    public bool gameovercondition = false;
    public bool nextcondition = false;
    private int prevprefs;
    /// <summary>
    /// Handshake flags for a button press. reverse() sets Downevent when the press animation ends
    /// and a release over the same tag sets Upevent; Update acts only when both are true and then
    /// clears both together with tempo.
    /// </summary>
    public bool Upevent = false;
    public bool Downevent = false;
    /// <summary>
    /// Lets traceme run once per level, when a single move is left. Start sets it and traceme
    /// clears it.
    /// </summary>
    public bool storepopappear;

    private RaycastHit hito;

    public static bool storepurchase;
    /// <summary>
    /// Tells reverse() to restore the pressed button's scale and rotation straight away.
    /// </summary>
    private bool isStoreButton = false;

    /// <summary>
    /// Scratch positions shared by the press animations; each coroutine gets its own copy as an
    /// argument.
    /// </summary>
    private Vector3 vPopup;
    private Vector3 temprec;

    /// <summary>
    /// Camera distance for the level. Start places cams at z = -camposition, and Update keeps this
    /// camera at -camposition - zOffset.
    /// </summary>
    private float camposition;
    private float planescale;
    private float comboscale;
    /// <summary>
    /// Seconds moveme waits (less 0.1) before crediting a combo.
    /// </summary>
    private float timer;
    /// <summary>
    /// Delay before the combo animation and the buy prompt: 0.01 s per covered cell, so 120 cells
    /// give 1.2 s.
    /// </summary>
    private float combotimer;

    public exSpriteFont pointtext;
    public exSpriteFont back;
    public exSpriteFont movesprice;
    public exSpriteFont movesprice1;
    public exSpriteFont removeAdPurchase;
    /// <summary>
    /// True while an end window is open. "close" reopens that window after the store, and
    /// SaveDetails(true) then keeps prevscore as the saved precore.
    /// </summary>
    private bool isGameOverScreen = false;
    /// <summary>
    /// Static flag that is true while the buy prompt is up. It blocks colour clicks until yes or no
    /// is pressed.
    /// </summary>
    public static bool isBuyWindow = false;

    /// <summary>
    /// Mode 1 pattern list text from the level entry, and its comma-split parts.
    /// </summary>
    public string cc;
    public string[] c;

    public int FrstTimeScore = 0;

    /// <summary>
    /// Mode 1 win flag, true when every cube's colornumber equals the top-left cube's.
    /// </summary>
    public bool checkWin = false;

    /// <summary>
    /// Colour shared by all mode 1 pattern cells.
    /// </summary>
    public int colorNo;
    /// <summary>
    /// Set only by a colour click. Until then Score uses the saved cell score instead of counting
    /// cells, so a restored board shows its saved score.
    /// </summary>
    private bool isFirstClick = false;

    public static float width;
    public static float height;
    /// <summary>
    /// Screen aspect ratio stored in Awake; newgame uses it to choose cube textures.
    /// </summary>
    public static float aspectRatio;

    public StoreEvent m_store1;
    public InApp_Events m_inApp1;

    /// <summary>
    /// Mode 1 cell markers: 1 for pattern cells sharing colorNo, 2 for cells forced to another
    /// colour, 0 otherwise. The array is sized for the largest side leveler sets, which is 16.
    /// </summary>
    public int[,] setVal = new int[16, 16];

    public float multiplier;

    /// <summary>
    /// Extra pull-back for narrow screens, chosen in Start by camera aspect.
    /// </summary>
    private float zOffset;

    private Vector3 originalScale;

    /// <summary>
    /// Refreshes the remove-ads button from PlayerPrefs, turning it into a green "Purchased" once
    /// the removead value is 1, and refreshes the purchased-moves count.
    /// </summary>
    public void UpdatePurchasedMoveValue()
    {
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
        purchasedmoves.text = PlayerPrefs.GetInt("purchasedmoves", 0).ToString();
    }


    /// <summary>
    /// Sets the defaults of a 16-cell grid at 10 points a cell and fills the rotation and scale
    /// tables. reset(true) calls it again, which returns these values to their defaults.
    /// </summary>
    private void Awake()
    {
        storepurchase = true;
        tempo = null;
        camposadjuster = 0;
        // Both start at 16; newgame later copies levelshifter into noofcubes.
        this.noofcubes = this.levelshifter = 16;
        this.levels = 1;
        this.planescale = 17f;
        this.points = 10;
        this.camposition = 24.5f;
        this.comboscale = 0.06f;
        this.timer = 0.8f;

        this.rot_val = new Quaternion[6];
        this.box_scal = new Vector3[6];
        this.rot_val[0] = Quaternion.Euler(0f, 0f, 0f);
        this.rot_val[1] = Quaternion.Euler(90f, 0f, 0f);
        this.rot_val[2] = Quaternion.Euler(0f, 180f, 0f);
        this.rot_val[3] = Quaternion.Euler(270f, 0f, 0f);
        this.rot_val[4] = Quaternion.Euler(0f, 90f, 0f);
        this.rot_val[5] = Quaternion.Euler(0f, 270f, 0f);

        box_scal[0] = new Vector3(0.97f, 1.00f, 0.50f);
        box_scal[1] = new Vector3(0.97f, 0.50f, 1.00f);
        box_scal[2] = new Vector3(0.97f, 1.00f, 0.50f);
        box_scal[3] = new Vector3(0.97f, 0.50f, 1.00f);
        box_scal[4] = new Vector3(0.50f, 1.00f, 0.97f);
        box_scal[5] = new Vector3(0.50f, 1.00f, 0.97f);
        // Any listener volume other than exactly 1 counts as muted.
        if (AudioListener.volume == 1)
        {
            soundemute = false;
            soundicon.GetComponent<Renderer>().material.mainTexture = soundon;
        }
        else
        {
            soundicon.GetComponent<Renderer>().material.mainTexture = sounoff;
            soundemute = true;
        }

        // Kept for newgame's texture choice; a 640 × 1136 screen, for example, gives about 0.563.
        width = Screen.width;
        height = Screen.height;
        aspectRatio = width / height;

        prevpurchasedmoves = 0;
        score_T.text = "0";
        Extram_T.text = "0";
        moves_T.text = "00";
        purchasedmoves.text = PlayerPrefs.GetInt("purchasedmoves", 0).ToString();
    }
    void sharingCancelledEvent()
    {
    }

    void sharingFinishedwithActivityTypeEvent(string type)
    {
    }


    private void OnEnable()
    {
    }
    private void OnDisable()
    {
    }
    /// <summary>
    /// Builds or restores the board, then centres camera and backdrop, takes the move snapshots and
    /// saves. Reruns through reset() leave the instance ready for a new round each time.
    /// </summary>
    private void Start()
    {
        // Both store components come from one scene object found by name.
        m_store1 = GameObject.Find("00_ScriptObject_SS").GetComponent<StoreEvent>();
        m_inApp1 = GameObject.Find("00_ScriptObject_SS").GetComponent<InApp_Events>();
        // Narrow screens get extra distance: aspect 0.52–0.59 sets zOffset to 2.81 and 0.59–0.65
        // sets it to 2.0. Other aspects leave zOffset as it was.
        if (GetComponent<Camera>().aspect > 0.52f && GetComponent<Camera>().aspect < 0.59f)
        {
            zOffset = 2.81f;
            camera3.transform.position = new Vector3(camera3.transform.position.x, camera3.transform.position.y, -7.3f);
        }
        else if (GetComponent<Camera>().aspect >= 0.59f && GetComponent<Camera>().aspect < 0.65f)
        {
            zOffset = 2.00f;
            camera3.transform.position = new Vector3(camera3.transform.position.x, camera3.transform.position.y, -7.3f);
        }
        // Runs before any load so that levelshifter matches levels when newgame sizes the grid.
        // LoadDetails calls it again once the saved level is known.
        leveler();
        // ResumeGame<mode> code: 1 restores the saved board exactly, 2 sets up the next or retried
        // level, and anything else starts a default game.
        if (PlayerPrefs.GetInt("ResumeGame" + SGS.ModeNo.ToString()) == 1)
        {
            LoadDetails();
            // The code is cleared at once; the end of Start writes 1 again after saving.
            PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 0);
        } 
        else if (PlayerPrefs.GetInt("ResumeGame" + SGS.ModeNo.ToString()) == 2) 
        {
            NextLoadDetails();
            PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 0);
        }
        else
        {
            SGS.CurrentTiller.SetDefaultGame(SGS.ModeNo);
            SGS.CurrentTiller.scoreShown[SGS.ModeNo]= 0;
            newgame();
        }
        // Board centre is the average of the two cells around the middle. On a 16 grid, box[8,8]
        // at (108, 92) and box[7,7] at (107, 93) give (107.5, 92.5).
        Vector3 middleSum = (box[(this.noofcubes / 2), (this.noofcubes / 2)].transform.position + box[(this.noofcubes / 2) - 1, (this.noofcubes / 2) - 1].transform.position);
        this.cams.transform.position = new Vector3((middleSum.x / 2f), (middleSum.y / 2f), -camposition - camposadjuster);
        this.planebg.transform.position = new Vector3((middleSum.x / 2f), (middleSum.y / 2f), 0.5f);
        this.planebg.transform.localScale = new Vector3(planescale, planescale, planescale);

        this.firstmove = this.moves;
        moves_T.text = this.firstmove.ToString();
        this.firstextra = this.extramoves;
        this.firstPurchase = prevpurchasedmoves;
        gameovercondition = false;
        SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo] = gameovercondition;
        nextcondition = false;
        cams.GetComponent<Animation>().Play("Bounce_Back");
        zzzzz.GetComponent<Animation>().Play("movein");
        // Seeds the flood at the top-left cube, whose rotation becomes the owned colour.
        box_s[0, 0].checker = box_s[0, 0].gameoverchecker = true;
        pallanRotation = box[0, 0].transform.rotation;
        colorvalue = box_s[0, 0].colornumber;
        score_T.text = "" + SGS.CurrentTiller.scoreShown[SGS.ModeNo].ToString().PadLeft(5, '0');
        score_1 = scorer_final;
        comboanimation.transform.position = new Vector3(cams.transform.position.x, cams.transform.position.y, 0);
        storepopappear = true;
        Storebool = false;
        // Saves straight away and marks the mode resumable, so leaving now restores this exact
        // board.
        SaveDetails(true);
        PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 1);
    }
     
    
     
    /// <summary>
    /// Each frame keeps the camera placed, rescans and rescores while the level is live, handles
    /// presses and releases on two ray paths, and runs any button whose handshake completed.
    /// </summary>
    private void Update()
    {
        // For example, mode 0 level 4 with aspect 0.56 sits at z = -21.5 - 2.81 = -24.31.
        transform.position = new Vector3(transform.position.x, transform.position.y, -camposition - zOffset);

        // While in play, the region is rescored and regrown (gameoverchecker only) every frame.
        // Growth that runs against the scan order therefore carries on over later frames.
        if (this.once)
        {
            Score(0);
            check(true);
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Marks matching neighbours as owned (checker) with the colour already held, before
            // any new colour is chosen.
            if (this.once)
            {
                check(false);
            }
            if (Physics.Raycast(camera2.ScreenPointToRay(Input.mousePosition), out hito, 30f))
            {
                if (hito.collider.gameObject.tag == "Buttoner")
                {
                    // A colour click needs free or purchased moves left; extramoves is not tested
                    // here.
                    if (PlayerPrefs.GetInt("purchasedmoves", 0) != 0 || moves != 0)
                    {
                        // Blocks a colour click while cubes still animate, after the level has
                        // ended, or while the buy prompt is open.
                        if (canclick && once && isBuyWindow == false)
                        {
                            canclick = false;
                            check(false);
                            // With a store or end window up, no colour is applied and no move is
                            // spent, though WaitForScore still refreshes the label.
                            if (Storebool == false)
                            {
                                // Button names map to rot_val slots: 5Blue 5, 1Red 1, 4Magenta 0,
                                // 2Cyan 2, 6Yellow 4, 3Green 3. In each case colorvalue is the
                                // slot of the rotation assigned.
                                switch (hito.collider.gameObject.name)
                                {
                                    case "5Blue":
                                        pallanRotation= Quaternion.Euler(0f, 270f, 0f);
                                        colorvalue = 5;
                                        hito.collider.gameObject.GetComponent<AudioSource>().Play();
                                        buttoncolo = hito.collider.gameObject;
                                        buttonmatrix(1);
                                        break;
                                    case "1Red":
                                        pallanRotation= Quaternion.Euler(90f, 0f, 0f);
                                        colorvalue = 1;
                                        hito.collider.gameObject.GetComponent<AudioSource>().Play();
                                        buttoncolo = hito.collider.gameObject;
                                        buttonmatrix(1);
                                        break;
                                    case "4Magenta":
                                        pallanRotation= Quaternion.Euler(0f, 0f, 0f);
                                        colorvalue = 0;
                                        hito.collider.gameObject.GetComponent<AudioSource>().Play();
                                        buttoncolo = hito.collider.gameObject;
                                        buttonmatrix(1);
                                        break;
                                    case "2Cyan":
                                        pallanRotation= Quaternion.Euler(0f, 180f, 0f);
                                        colorvalue = 2;
                                        hito.collider.gameObject.GetComponent<AudioSource>().Play();
                                        buttoncolo = hito.collider.gameObject;
                                        buttonmatrix(1);
                                        break;
                                    case "6Yellow":
                                        pallanRotation= Quaternion.Euler(0f, 90f, 0f);
                                        colorvalue = 4;
                                        hito.collider.gameObject.GetComponent<AudioSource>().Play();
                                        buttoncolo = hito.collider.gameObject;
                                        buttonmatrix(1);
                                        break;
                                    case "3Green":
                                        pallanRotation= Quaternion.Euler(270f, 0f, 0f);
                                        colorvalue = 3;
                                        hito.collider.gameObject.GetComponent<AudioSource>().Play();
                                        buttoncolo = hito.collider.gameObject;
                                        buttonmatrix(1);
                                        break;
                                }
                                // Plays the fill wave for newly owned cubes and saves the board
                                // once it ends.
                                StartCoroutine("Checking");
                                // Charges one move, which Score applies on its next pass.
                                this.turns--;
                                isFirstClick = true;
                                SGS.SavePlayerProgress();
                           
                            }

                            StartCoroutine("WaitForScore");
                        }
                    }
                }

                // Main menu, store and sound start their press here. Their actions run later
                // through the handshake, except the sound toggle, which happens at once.
                if (hito.collider.gameObject.tag == "Mainmenu")
                {
                    SaveDetails(true);
                    isGameOverScreen = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "store" && moves > 0)
                {
                    // Opening the store hides end windows and the prompt first; this button
                    // responds only while free moves remain.
                    gameoverwindow.SetActiveRecursively(false);
                    Alertme.SetActiveRecursively(false);
                    nestleve.SetActiveRecursively(false);
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "Sound")
                {
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    // The sound toggle is applied on press; its handshake only clears the press.
                    if (soundemute == true)
                    {
                        soundemute = false;
                        soundicon.GetComponent<Renderer>().material.mainTexture = soundon;
                        AudioListener.volume = 1;
                    }
                    else
                    {
                        soundicon.GetComponent<Renderer>().material.mainTexture = sounoff;
                        soundemute = true;
                        AudioListener.volume = 0;
                    }
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
            }
        }



        if (Input.GetMouseButtonDown(0))
        {
            // Popup buttons on camera3. Retry, next level and share accept a press only when no
            // other press is pending (tempo is null).
            if (Physics.Raycast(camera3.ScreenPointToRay(Input.mousePosition), out hito, 30f))
            {
                storepurchase = true;
                if (hito.collider.gameObject.tag == "retry_N" && tempo == null)
                {
                    isGameOverScreen = false;
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "RestorePurchase" && storepurchase)
                {
                    isStoreButton = false;
                    storepurchase = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "nextlevel" && tempo == null)
                {
                    isGameOverScreen = false;
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "retry_G" && tempo == null)
                {
                    isGameOverScreen = false;
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "share" && tempo == null)
                {
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "point" && SGS.CurrentTiller.scoreShown[SGS.ModeNo] >= moveprices)
                {
                    isStoreButton = true;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.7f, tempo);
                    easetextmatrix(4.4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "0.99" && storepurchase)
                {
                    storepurchase = false;
                    isStoreButton = true;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "1.99" && storepurchase)
                {
                    isStoreButton = true;
                    storepurchase = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "RemoveAds" && storepurchase)
                {
                    isStoreButton = true;
                    storepurchase = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "yes")
                {
                    // Answering the buy prompt lifts isBuyWindow on press, before the release.
                    isBuyWindow = false;
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "no")
                {
                    isBuyWindow = false;
                    isStoreButton = false;
                    tempo = hito.collider.gameObject;
                    tempo.GetComponent<AudioSource>().Play();
                    bouncy();
                    easematrix(4.3f, tempo);
                    easetextmatrix(4f, tempo);
                }
                else if (hito.collider.gameObject.tag == "close")
                {
                    // Closing the store shuts camera3 and the store windows, then reopens the end
                    // window if one was showing: nestleve after a win, gameoverwindow otherwise.
                    Storebool = false;
                    isStoreButton = false;
                    hito.collider.gameObject.GetComponent<AudioSource>().Play();
                    Inapp.SetActiveRecursively(false);
                    popup.SetActiveRecursively(false);
                    camera3.gameObject.active = false;
                    isBuyWindow = false;
                    if (isGameOverScreen)
                    {
                        camera3.gameObject.active = true;
                        if (nextcondition)
                        {
                            nestleve.SetActiveRecursively(true);
                        }
                        else
                        {
                            gameoverwindow.SetActiveRecursively(true);
                        }
                        popup.SetActiveRecursively(true);


                    }
                }


            }


        }

        if (Input.GetMouseButtonUp(0))
        {
            // A release over the same camera2 button completes the handshake. Any release that
            // hits a camera2 collider also lets a pressed colour button widen again.
            if (Physics.Raycast(camera2.ScreenPointToRay(Input.mousePosition), out hito, 30f))
            {
                if (tempo != null && hito.collider.gameObject.tag == "Mainmenu" && tempo.tag == "Mainmenu")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "Sound" && tempo.tag == "Sound" )
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "store" && tempo.tag == "store" )
                {
                    Upevent = true;
                }
                if (buttoncolo != null)
                {
                    buttonmatrix(1.4f);
                    buttoncolo = null;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {

            // Release on camera3: a matching tag sets Upevent, and a release over any other
            // camera3 collider cancels the pending press.
            if (Physics.Raycast(camera3.ScreenPointToRay(Input.mousePosition), out hito, 30f))
            {
                if (tempo != null && hito.collider.gameObject.tag == "retry_G" && tempo.tag == "retry_G")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "retry_N" && tempo.tag == "retry_N")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "nextlevel" && tempo.tag == "nextlevel")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "share" && tempo.tag == "share")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "1.99" && tempo.tag == "1.99")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "0.99" && tempo.tag == "0.99")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "RemoveAds" && tempo.tag == "RemoveAds")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "yes" && tempo.tag == "yes")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "no" && tempo.tag == "no")
                {
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "RestorePurchase" && tempo.tag == "RestorePurchase")
                {
                    // RestorePurchase also allows store taps again on release.
                    storepurchase = true;
                    Upevent = true;
                }
                else if (tempo != null && hito.collider.gameObject.tag == "point" && tempo.tag == "point")
                {
                    Upevent = true;
                }
                else if (tempo != null)
                {
                    tempo = null;
                    Upevent = false;
                    Downevent = false;
                }

            }
        }

        // False while any owned cube is still animating (see checks) or once the level has ended.
        if (checks() && once)
        {
            this.canclick = true;
        }
        else
        {
            this.canclick = false;
        }
        if (Upevent == true && Downevent == true && tempo.tag == "Mainmenu")
        {
            // Main menu save rules. A game over past level 1, or a win, saves the level summary
            // with code 2 so the next start sets up the following or retried level. A game over on
            // level 1 saves with code 0, and mid-level play saves the full board with code 1.
            if (gameovercondition == true && levels != 1)
            {
                NextSaveDetails();
                PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 2);
            }
            else if (nextcondition == true)
            {
                SGS.SavePlayerProgress();
                NextSaveDetails();
                PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 2);
            }
            else if (gameovercondition == true && levels == 1)
            {
                SaveDetails(true);
                PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 0);
            }
            else
            {
                SaveDetails(true);
                PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 1);
            }
            tempo = null;
            Upevent = false;
            Downevent = false;

            // Shows a native loading dialog, then loads scene 1.
            Prime31.EtceteraAndroid.showProgressDialog("", "Loading");
            Application.LoadLevel(1);
            ChangeScene.istiller = true;
        }

        else if (Upevent == true && Downevent == true && tempo.tag == "Sound")
        {
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "yes")
        {
            // Yes on the buy prompt closes it and saves; the charge below matches the point
            // button's.
            Storebool = false;
            // Charges only if the shown score is strictly above the price. The tally and the
            // level's spend go up by the price, and the shown score down by the tally.
            if (SGS.CurrentTiller.scoreShown[SGS.ModeNo] > moveprices)
            {
                reduced = reduced + moveprices;
                extramoves = extramoves + 1;
                prevReduce = prevReduce + moveprices;
                SGS.CurrentTiller.prevReduce[SGS.ModeNo] = prevReduce;

                SGS.CurrentTiller.scoreShown[SGS.ModeNo] = SGS.CurrentTiller.scoreShown[SGS.ModeNo] - reduced;
                StartCoroutine("WaitForScore");
            }
            // The prompt closes whether or not the charge went through.
            Alertme.SetActiveRecursively(false);

            camera3.gameObject.active = false;

            tempo = null;
            Upevent = false;
            Downevent = false;
            SaveDetails(true);
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "no")
        {
            Storebool = false;
            camera3.gameObject.active = false;
            Alertme.SetActiveRecursively(false);

            tempo = null;
            Upevent = false;
            Downevent = false;
        }

        else if (Upevent == true && Downevent == true && tempo.tag == "store")
        {
            // Store action: refresh the remove-ads label, price the move for this level and open
            // the store window, with Storebool blocking colour clicks meanwhile.
            Hashtable sendParams = new Hashtable();
            sendParams.Add("store", "Opened from GamePlay");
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
            Storebool = true;
            moveprice();
            StoreWindow();
            tempo = null;
            Upevent = false;
            Downevent = false;
        }

        else if (Upevent == true && Downevent == true && tempo.tag == "retry_N")
        {
            // Retry from the next-level window. Nestlevels already raised levels, so it steps back
            // one, restores the level's starting score and extra moves, and rebuilds through Start
            // with code 2.
            levels = levels - 1;
            PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 2);
            Storebool = false;
            retriesN();
            reset(false);
            camera3.gameObject.active = false;
            nestleve.SetActiveRecursively(false);
            gameoverwindow.SetActiveRecursively(false);
            popup.SetActiveRecursively(false);
            tempo = null;
            tempo = null;
            Upevent = false;
            Downevent = false;
        }

        else if (Upevent == true && Downevent == true && tempo.tag == "retry_G")
        {
            // Retry after a game over keeps the level and rebuilds the same way.
            PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 2);
            Storebool = false;
            retriesG();
            reset(false);
            camera3.gameObject.active = false;
            nestleve.SetActiveRecursively(false);
            gameoverwindow.SetActiveRecursively(false);
            popup.SetActiveRecursively(false);
            tempo = null;
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "nextlevel")
        {
            PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 2);
            Storebool = false;
            // Labels the button "Replay" at the mode's last level, then rebuilds through Start
            // with code 2, which reads the level Nestlevels already advanced.
            if (SGS.ModeNo == 0 && levels == 15 || SGS.ModeNo == 1 && levels == PatternPosition.LevelsOfUpdate.Count)
            {
                nextlevel.GetComponent<exSpriteFont>().text = "Replay";
            }
            else
            {
                nextlevel.GetComponent<exSpriteFont>().text = "Next Level";
            }
            reset(false);
            camera3.gameObject.active = false;
            nestleve.SetActiveRecursively(false);
            popup.SetActiveRecursively(false);
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
       

            
        else if (Upevent == true && Downevent == true && tempo.tag == "share")
        {
            // Opens the share sheet with a fixed message and links.
            SocialShare Sharable = GameObject.Find("SYNONORShare").GetComponent<SocialShare>();
            Sharable.Share("Check out this addictive puzzle game \"Color Contagious\", Awesome color based puzzles. Its Colors to Glory.", "http://game.example/share",Sharable.AppName,"http://game.example/share");
            tempo = null;

            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "1.99")
        {
            // Real-money buttons act only when the in-app component reports it is ready; the store
            // component carries the purchase through.
            if (m_inApp1.readytopurchase)
            {
                Prime31.EtceteraAndroid.showProgressDialog("Purchasing", "Please Wait..");
                m_store1.buy25Moves();
            }
             tempo = null;
             Upevent = false;
             Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "0.99")
        {
             if (m_inApp1.readytopurchase)
             {
                 Prime31.EtceteraAndroid.showProgressDialog("Purchasing", "Please Wait..");
                 m_store1.buy10Moves();
             }
             tempo = null;
             Upevent = false;
             Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "RemoveAds")
        {
            if (m_inApp1.readytopurchase)
            {
                Prime31.EtceteraAndroid.showProgressDialog("Purchasing", "Please Wait..");
                m_store1.removeAds();
            }
            tempo = null;
            Upevent = false;
            Downevent = false;
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "point")
        {
            // Points purchase: the tally and the level's spend go up by the price. Score()
            // subtracts the spend from then on through prevReduce.
            reduced = reduced + moveprices;
            // score_1 drops by the whole tally; a first purchase at 2000 takes 5000 to 3000. The
            // next Score pass recomputes score_1 from prevReduce.
            score_1 = score_1 - reduced;
            extramoves = extramoves + 1;
            tempo = null;

            Upevent = false;
            Downevent = false;
            prevReduce = prevReduce + moveprices;
            SGS.CurrentTiller.prevReduce[SGS.ModeNo] = prevReduce;
            SGS.CurrentTiller.scoreShown[SGS.ModeNo] = SGS.CurrentTiller.scoreShown[SGS.ModeNo] - reduced;
            SaveDetails(true);
            // Shows the new score half a second later and saves progress.
            StartCoroutine(WaitForScorePurchase());
        }
        else if (Upevent == true && Downevent == true && tempo.tag == "RestorePurchase")
        {
            if (m_inApp1.readytopurchase)
            {
                Prime31.EtceteraAndroid.showProgressDialog("Purchasing", "Please Wait..");
                m_store1.restore_purchase();
            }
            tempo = null;
            Upevent = false;
            Downevent = false;
        }

        // The price label goes red when the shown score is below the price; a score equal to the
        // price counts as affordable here.
        if (SGS.CurrentTiller.scoreShown[SGS.ModeNo] >= moveprices)
        {
            pointtext.topColor = Color.white;
            pointtext.botColor = Color.white;
        }
        else
        {
            pointtext.topColor = Color.red;
            pointtext.botColor = Color.red;
        }

        // The purchased-moves count is hidden while the preference is 0.
        if (PlayerPrefs.GetInt("purchasedmoves") == 0)
        {
            purchasedmoves.enabled = false;
        }
        else
        {
            purchasedmoves.enabled = true;
        }
    }


    /// <summary>
    /// Returns false while any owned cube (checker) has not yet set endchecker, so Update keeps
    /// canclick off until the fill animation ends. Returns true for a settled board.
    /// </summary>
    private bool checks()
    {
        for (int i = 0; i <= noofcubes - 1;i++)
        {
            for (int j = 0; j <= noofcubes - 1; j++)
            {
                if(box_s[i,j].checker ==true && box_s[i,j].endchecker==false)
                 return false;
            }
            
        }
        return true;
    }
    
    /// <summary>
    /// Plays the fill as a wave from the top-left. Every 0.05 s it flags the owned cubes whose
    /// Box_num (row + column) equals the step, so a 16 grid takes 32 steps, 1.6 s in all.
    /// Afterwards it pins mode 1 pattern colours, saves the board and sets resume code 1.
    /// </summary>
    private IEnumerator Checking()
    {
        for (int i = 0; i < noofcubes + noofcubes; i++)
        {
            yield return new WaitForSeconds(0.05f);
            for (int j = 0; j <= noofcubes - 1; j++)
            {
                for (int k = 0; k <= noofcubes - 1; k++)
                {
                    if (box_s[j, k].Box_num == i && box_s[j, k].checker == true)
                    {
                        box_s[j, k].time_a = true;
                        box_s[j, k].bck = false;
                    }
                }
            }
        }
        SetColorAgain();
        SaveDetails(true);
        PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 1);
    }

    /// <summary>
    /// Grows the owned region by one scan. For each cube flagged checker or gameoverchecker, its
    /// four neighbours whose rotation equals pallanRotation get gameoverchecker, and also checker
    /// when gameover is false. The scan is row-major and marks cells it has not reached yet, so
    /// growth right and down can chain within one call, while growth up or left needs later calls.
    /// In mode 1, pattern cells are stripped of flags and retextured each time the scan reaches
    /// them.
    /// </summary>
    private void check(bool gameover)
    {
        for (int i = 0; i <= noofcubes-1; i++)
        {
            for (int j = 0; j <= noofcubes-1; j++) 
            {

                if (SGS.ModeNo==1 && setVal[i,j] == 1)
                {
                    box_s[i, j].gameObject.name = "PatternCube";
                    box_s[i, j].gameoverchecker = false;
                    box_s[i, j].checker = false;
                    box_s[i, j].endchecker = false;
                    first_value = -1;
                    second_value =-1 ;
                    box_s[i, j].gameObject.GetComponent<Renderer>().material.mainTexture = Resources.Load("UpdatedColor") as Texture;
                }
                
                // Bound tests keep neighbours inside the grid; in the last column, for example, j
                // + 1 == noofcubes skips the right neighbour.
                if (box_s[i, j].checker == true || box_s[i, j].gameoverchecker == true)
                {
                    first_value = i;
                    second_value = j;
                    if (second_value + 1 != noofcubes && pallanRotation == box[first_value, second_value + 1].transform.rotation)
                    {
                        box_s[first_value, second_value + 1].gameoverchecker = true;
                        // A call with gameover true only widens gameoverchecker, which Score
                        // counts. checker, which Checking animates, spreads only in calls with
                        // false, made on mouse-down.
                        if (gameover == false)
                        {
                            box_s[first_value, second_value + 1].checker = true;
                        }
                    }
                    if (first_value + 1 != noofcubes && pallanRotation == box[first_value + 1, second_value].transform.rotation)
                    {
                        box_s[first_value + 1, second_value].gameoverchecker = true;
                        if (gameover == false)
                        {
                            box_s[first_value + 1, second_value].checker = true;
                        }
                    }
                    if (first_value - 1 != -1 && pallanRotation == box[first_value - 1, second_value].transform.rotation)
                    {
                        box_s[first_value - 1, second_value].gameoverchecker = true;
                        if (gameover == false)
                        {
                            box_s[first_value - 1, second_value].checker = true;
                        }
                    }
                    if (second_value - 1 != -1 && pallanRotation == box[first_value, second_value - 1].transform.rotation)
                    {
                        box_s[first_value, second_value - 1].gameoverchecker = true;
                        if (gameover == false)
                        {
                            box_s[first_value, second_value - 1].checker = true;
                        }
                    }
                    
                }
                
            }
        }
    }




    /// <summary>
    /// Half a second after a points purchase, shows the new score and saves the last cell score as
    /// score_2Dummy, which Score reuses before the first click on a restored board.
    /// </summary>
    private IEnumerator WaitForScorePurchase()
    {
        yield return new WaitForSeconds(0.5f);
        score_T.text = "" + SGS.CurrentTiller.scoreShown[SGS.ModeNo].ToString().PadLeft(5, '0');
        SGS.CurrentTiller.score_2Dummy[SGS.ModeNo] = cellScore;
        SGS.SavePlayerProgress();
    }
    /// <summary>
    /// The same refresh one second after a colour click, giving the fill and Score time to catch
    /// up.
    /// </summary>
    private IEnumerator WaitForScore()
    {
        yield return new WaitForSeconds(1.0f);
        score_T.text = "" + SGS.CurrentTiller.scoreShown[SGS.ModeNo].ToString().PadLeft(5, '0');
        SGS.CurrentTiller.score_2Dummy[SGS.ModeNo] = cellScore;
        SGS.SavePlayerProgress();
    }
    /// <summary>
    /// score_2 from the latest Score pass.
    /// </summary>
    private int cellScore;
    /// <summary>
    /// Recomputes the score from owned cells and decides combo, buy prompt, win, game over and move
    /// spending. Update calls it every frame while once is true, and moveme calls it after a combo;
    /// every call passes 0.
    /// </summary>
    private void Score(int score_2)
    {
        combotimer = 0f;
        this.cubescovered = score_2;
        for (int i = 0; i <= this.noofcubes - 1; i++)
        {
            for (int j = 0; j <= this.noofcubes - 1; j++)
            {
                // Nothing is counted until a move has been spent since Start.
                if (((this.moves != this.firstmove) || (this.extramoves != this.firstextra)) || ( this.purchasedmoves.text != this.firstPurchase.ToString()))
                {
                    if (this.box_s[i, j].gameoverchecker)
                    {
                        // score_1 restarts from the banked score at each owned cell, so after the
                        // loop it equals scorer_final + score_2 + Combo1 - prevReduce. With 40
                        // owned cells at 10 points, 500 banked and nothing else, score_2 = 400 and
                        // score_1 = 900.
                        this.score_1 = this.scorer_final;
                        // Before the first colour click, the saved cell score stands in and is not
                        // added per cell.
                        if (!isFirstClick)
                            score_2 = SGS.CurrentTiller.score_2Dummy[SGS.ModeNo];
                        else
                            score_2 += this.points;
                        this.cubescovered++;
                        this.score_1 = (this.score_1 + ((score_2 + this.Combo1) - this.prevReduce));
                        this.scorer = ((score_2 + this.Combo1) - this.prevReduce);
                    }
                }
            }
        }
        cellScore = score_2;
        SGS.CurrentTiller.scoreShown[SGS.ModeNo] = this.score_1;
        // A combo needs one pass to cover at least levelshifter more cells than the last, and more
        // than three colours absent at the last traceme count. On a 16 grid, going from 40 to 60
        // cells gives Combo = 20 × 20 = 400.
        if (((this.cubescovered - this.lasthappened) >= this.levelshifter) && (this.nocolor > 3))
        {
            this.combotimer = this.cubescovered * 0.01f;
            Combo = (this.cubescovered - this.lasthappened) * 20;
            this.combos.text = "= " + Combo;
            StartCoroutine("moveme");
        }
        this.lasthappened = this.cubescovered;
        // With exactly one move left counting free and purchased, traceme counts colours and may
        // offer the buy prompt; storepopappear limits this to once.
        if ((this.moves + PlayerPrefs.GetInt("purchasedmoves", 0)) == 1 && this.storepopappear)
        {
            this.combotimer = this.cubescovered * 0.01f;
            this.traceme();
        }
        // Mode 0 win means every cell is owned, so score_2 equals cells × points (16 × 16 × 10 =
        // 2560 on level 1). Below level 15 this leads to nextlevels; level 15 goes to the
        // completion branch below.
        if ((score_2 == ((this.noofcubes * this.noofcubes) * this.points)) && (this.canclick && this.once) && (this.levels < 15) && SGS.ModeNo == 0)
        {
            Storebool = true;
            nextcondition = true;
            Hashtable sendParams = new Hashtable();
            sendParams.Add("Level " + levels.ToString(), (Time.realtimeSinceStartup - PlayerPrefs.GetFloat("AverageGamePlay")).ToString());
            StartCoroutine("nextlevels");
            once = false;
            leveler();

        }

        else if (moves == 0 && canclick && once && PlayerPrefs.GetInt("purchasedmoves", 0) == 0 && SGS.ModeNo == 0)
        {  

            Alertme.SetActiveRecursively(false);
            isGameOverScreen = true;
            Storebool = true;
            // The end window shows the final score padded to five digits.
            scorefont.text = "" + score_1.ToString().PadLeft(5, '0');
            if (levels < 15)
            {
                gamecongarts.text = "Game Over...!!";
            }
            else
            {
                gamecongarts.text = "Congratulations...!!";
            }
            gameovercondition = true;
            // Mirrored into SGS so that NextLoadDetails knows the last round ended in a game over.
            SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo] = gameovercondition;
            
            StartCoroutine("gameOver");
            once = false;
        }
        else if (score_2 == ((this.noofcubes * this.noofcubes) * this.points) && (this.canclick && this.once) && (this.levels == 15) && SGS.ModeNo == 0)
        {
            IxlaVel.Gaming.Engine._PGS.CurrentProfile.isGameComplete = true;
            IxlaVel.Gaming.Engine._PGS.SavePlayerPrefabs();
            Alertme.SetActiveRecursively(false);
            isGameOverScreen = true;
            Hashtable sendParams = new Hashtable();
            sendParams.Add("Level " + levels.ToString(), (Time.realtimeSinceStartup - PlayerPrefs.GetFloat("AverageGamePlay")).ToString());
            Storebool = true;
            scorefont.text = "" + score_1.ToString().PadLeft(5, '0');
            gamecongarts.text = "Congratulations...!!";
            gameovercondition = true;
            SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo] = gameovercondition;
          
            StartCoroutine("gameOver");
            once = false;
        }

        // Mode 1 is won by colour, not by cell score: every colornumber must equal the top-left
        // one. The break leaves only the current row, but checkWin is already false by then.
        if (SGS.ModeNo == 1 && levels < PatternPosition.LevelsOfUpdate.Count)
        {
            checkWin = true;
            for (int i = 0; i < noofcubes; i++)
            {
                for (int j = 0; j < noofcubes; j++)
                {
                    if (box[i, j].GetComponent<Logic>().colornumber != box[0, 0].GetComponent<Logic>().colornumber)
                    {
                        checkWin = false;
                        break;
                    }
                }
            }

            if (checkWin)
            {

                Hashtable sendParams = new Hashtable();
                sendParams.Add("Level " + levels.ToString(), (Time.realtimeSinceStartup - PlayerPrefs.GetFloat("AverageGamePlay")).ToString());
                Storebool = true;
                nextcondition = true;
                StartCoroutine("nextlevels");
                once = false;
                leveler();
            }
            else if (moves == 0 && canclick && once && PlayerPrefs.GetInt("purchasedmoves", 0) == 0 && SGS.ModeNo == 1 && !nextcondition)
            {
                Alertme.SetActiveRecursively(false);
                isGameOverScreen = true;
                Storebool = true;
                scorefont.text = "" + score_1.ToString().PadLeft(5, '0');
                // In this branch levels is below the level count, so this text is always "Game
                // Over...!!".
                if (SGS.ModeNo == 1 && levels <= PatternPosition.LevelsOfUpdate.Count)
                {
                    gamecongarts.text = "Game Over...!!";
                }
                else
                {
                    gamecongarts.text = "Congratulations...!!";
                }
                gameovercondition = true;
                SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo] = gameovercondition;
       
                StartCoroutine("gameOver");
                 once = false;
            }
        }
        else if (SGS.ModeNo == 1 && levels == PatternPosition.LevelsOfUpdate.Count)
        {
            checkWin = true;
            for (int i = 0; i < noofcubes; i++)
            {
                for (int j = 0; j < noofcubes; j++)
                {
                    if (box[i, j].GetComponent<Logic>().colornumber != box[0, 0].GetComponent<Logic>().colornumber)
                    {
                        checkWin = false;
                        break;
                    }
                }
            }
            if (checkWin)
            {
                Hashtable sendParams = new Hashtable();
                sendParams.Add("Level " + levels.ToString(), (Time.realtimeSinceStartup - PlayerPrefs.GetFloat("AverageGamePlay")).ToString());
                IxlaVel.Gaming.Engine._PGS.CurrentProfile.isGameCompletePattern = true;
                IxlaVel.Gaming.Engine._PGS.SavePlayerPrefabs();
                Alertme.SetActiveRecursively(false);
                isGameOverScreen = true;
                Storebool = true;
                scorefont.text = "" + score_1.ToString().PadLeft(5, '0');
                gamecongarts.text = "Congratulations...!!";
                
                gameovercondition = true;
                SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo] = gameovercondition;

                StartCoroutine("gameOver");
                once = false;
                PlayerPrefs.SetInt("ResumeGame1",0);
            }
            else if (moves == 0 && canclick && once && PlayerPrefs.GetInt("purchasedmoves", 0) == 0 && SGS.ModeNo == 1 && !nextcondition)
            {
                Alertme.SetActiveRecursively(false);
                isGameOverScreen = true;
                Storebool = true;
                scorefont.text = "" + score_1.ToString().PadLeft(5, '0');
                if (SGS.ModeNo == 1 && levels <= PatternPosition.LevelsOfUpdate.Count)
                {
                    gamecongarts.text = "Game Over...!!";
                }
                else
                {
                    gamecongarts.text = "Congratulations...!!";
                }
                gameovercondition = true;
                SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo] = gameovercondition;
              
                StartCoroutine("gameOver");
                once = false;
            }
        }

        // Spends the pending move. Extra moves go first while the level is in play; otherwise free
        // moves go, and once those are gone, purchased moves in PlayerPrefs. With turns = -1 and 3
        // extra moves, 2 are left.
        if (!this.extramover && (this.extramoves != 0) && this.once)
        {
            Extram_T.gameObject.active = true;
            this.Extram_text.active = true;
            this.extramoves += this.turns;
            // Spending an extra move also clears the purchase tally.
            if (this.turns < 0)
            {
                this.reduced = 0;
            }
            // Move labels update only once the score is non-zero.
            if (this.score_1 != 0)
                this.moves_T.text = this.moves.ToString().PadLeft(2, '0');
            this.Extram_T.text = this.extramoves.ToString().PadLeft(2, '0');
            this.turns = 0;

        }
        else
        {
            Extram_T.gameObject.active = false;
            this.Extram_text.active = false;
            if (this.moves == 0)
            {
                // Purchased moves live only in PlayerPrefs, and the label is rebuilt from that
                // value.
                PlayerPrefs.SetInt("purchasedmoves", PlayerPrefs.GetInt("purchasedmoves", 0) + this.turns);
                purchasedmoves.text = PlayerPrefs.GetInt("purchasedmoves", 0).ToString();
            }
            else
            {
                this.moves += this.turns;
            }
            if (this.score_1 != 0)
                this.moves_T.text = this.moves.ToString().PadLeft(2, '0');
            this.turns = 0;
        }
    }

    /// <summary>
    /// Destroys every cube and rebuilds the round by calling Start again, with Awake first when
    /// awakes is true. Unity's Destroy takes effect at the end of the frame, so the old cubes stay
    /// until then while Start creates new ones.
    /// </summary>
    private void reset(bool awakes)
    {
        for (int i = 0; i <= this.noofcubes - 1; i++)
        {
            for (int j = 0; j <= this.noofcubes - 1; j++)
            {
                UnityEngine.Object.Destroy(box[i, j]);
            }
        }
        GetComponent<AudioSource>().Play();
        if (awakes)
        {
            Awake();
        }
        Start();
    }

    private void colorin()
    {
        this.Buttons.GetComponent<Animation>().Play("colourin");
    }

    private void colorout()
    {
        this.Buttons.GetComponent<Animation>().Play("colourout");
    }
    /// <summary>
    /// Opens the game-over window on camera3 and swaps the background audio for the window's. The
    /// share label comes from the character at index 11 of the OS string parsed as a number, where
    /// below 6 gives "Tell a Friend". int.Parse throws if that character is not a digit, and
    /// Substring throws on a shorter string.
    /// </summary>
    private void Gameovers()
    {
        Debug.Log("It gameOver Called");
        camera3.gameObject.active = true;
        popup.SetActiveRecursively(true);
        gameoverwindow.SetActiveRecursively(true);

        
        GetComponent<AudioSource>().Stop();
        gameoverwindow.GetComponent<AudioSource>().Play();
        if (int.Parse(SystemInfo.operatingSystem.Substring(11, 1)) < 6)
        {
            shre.text = "Tell a Friend";
        }
        else
        {
            shre.text = "Share";
        }

    }

    /// <summary>
    /// Gives the pressed button its hover look: the hover texture plus a random rot_val orientation
    /// with the matching box_scal, so the face changes but the footprint stays the same. Names
    /// outside the switch leave everything unchanged.
    /// </summary>
    private void bouncy()
    {
        GameObject button = null;
        switch (tempo.name)
        {
            case ("mainmenu"):
                button = mainmenu_Butt;
                break;
            case ("sound"):
                button = sound_Butt;
                break;
            case ("store"):
                button = store_Butt;
                break;
            case ("share"):
                button = share_Butt;
                break;
            case ("retry_N"):
                button = retry_Butt_N;
                break;
            case ("retry_G"):
                button = retry_Butt_G;
                break;
            case ("nextlevel"):
                button = nextlevel_Butt;
                break;
            case ("RemoveAds"):
                button =RemoveAds_Butt;
                break;
            case ("tenmoves"):
                button = tenmoves_Butt;
                break;
            case ("twentyfivemoves"):
                button = twentyfivemoves_Butt;
                break;
            case ("RestorePurchase"):
                button = RestorePurchase_Butt;
                break;
            case ("point"):
                button = point_Butt;
                break;
            case ("yes"):
                button = yes_Butt;
                break;
            case ("no"):
                button = no_Butt;
                break;
        }
        int index = UnityEngine.Random.Range(0, rot_val.Length);
        if (button != null)
        {
             button.GetComponent<Renderer>().material.mainTexture = hovero;
            button.transform.rotation = rot_val[index];
            button.transform.localScale = box_scal[index];
        }
    }

    /// <summary>
    /// Posts the score, waits noofcubes × 0.25 s (4 s on a 16 grid), then ends the round: stops
    /// extra-move spending, plays the exit animations, clears the purchase spend, reloads the
    /// banked score from the saved precore and shows a full-screen ad.
    /// </summary>
    IEnumerator gameOver()
    {
        highscoresender();
        yield return new WaitForSeconds(this.noofcubes * 0.25f);
        this.extramover = true;
        zzzzz.GetComponent<Animation>().Play("move");
        cams.GetComponent<Animation>().Play("Bouncer_in");
        prevReduce = 0;
        scorer_final = SGS.CurrentTiller.precoreUpdate[SGS.ModeNo];
        AdsManager.displayFullScreenAds("chartboost");
    }

    /// <summary>
    /// Win sequence. After the same delay, leftover free moves join extramoves and get a rating,
    /// the level's points are banked, and half a second later Nestlevels opens the window.
    /// </summary>
    private IEnumerator nextlevels()
    {
        highscoresender();
        yield return new WaitForSeconds(this.noofcubes * 0.25f);
        this.extramover = true;
        zzzzz.GetComponent<Animation>().Play("move");
        cams.GetComponent<Animation>().Play("Bouncer");
         
        // Leftover free moves carry over as extra moves; 4 free plus 3 extra make 7, rated
        // "Excellent".
        extramoves = moves + extramoves;
        // Ratings: up to 2 is "Nice" (negative sums included), 3 to 5 "Great", 6 to 10
        // "Excellent", and 11 or more "Bravo".
        if (extramoves <= 0 || extramoves <= 2 )
        {
            nextlevel_movefon.text = "Nice.!!";
            nextlevel_movefon.topColor = Color.yellow;
            nextlevel_movefon.botColor = Color.yellow;
        }
        else if (extramoves <= 3 || extramoves <= 5)
        {
            nextlevel_movefon.text = "Great.!!";
            nextlevel_movefon.topColor =Color.magenta;
            nextlevel_movefon.botColor = Color.magenta;
        }
        else if (extramoves <= 6 || extramoves <= 10)
        {
            nextlevel_movefon.text = "Excellent.!! ";
            nextlevel_movefon.topColor = Color.cyan;
            nextlevel_movefon.botColor = Color.cyan;
        }
        else if (extramoves >= 10 )
        {
            nextlevel_movefon.text = "Bravo.!!";
            nextlevel_movefon.topColor = Color.green;
            nextlevel_movefon.botColor = Color.green;
        }
        savedmoves.text = extramoves.ToString().PadLeft(2, '0');
        
        // Banks the level points from the last Score pass into the running total.
        this.scorer_final = this.scorer + this.scorer_final;
        yield return new WaitForSeconds(0.5f);
      Nestlevels();

    }

    /// <summary>
    /// Combo display. After combotimer the label appears at the camera's centre and flies toward
    /// effector while shrinking over 0.8 s. After timer - 0.1 s the combo is added to Combo1 and
    /// Score runs again so that the total shows.
    /// </summary>
    private IEnumerator moveme()
    {
        yield return new WaitForSeconds(this.combotimer);
        comboanimation.GetComponent<MeshRenderer>().enabled = true;
        comboanimation.transform.position = new Vector3(cams.transform.position.x, cams.transform.position.y, 0);
        comboanimation.transform.localScale = new Vector3(comboscale, comboscale, comboscale);
        comboanimation.GetComponent<AudioSource>().Play();
        Vector3 vPopup = effector.transform.position;
        vPopup.z = -5f;
        Animate.Instance.MoveTo(2, comboanimation.transform, vPopup, 0.8f, 0.0f, Ease.Linear);
        Animate.Instance.ScaleTo(3, comboanimation.transform, new Vector3(0.000001f,.000001f,0.000001f), 0.8f, 0.0f, Ease.Linear);
        yield return new WaitForSeconds(timer - 0.1f);
        UnityEngine.Object.Instantiate(colors, positioncol.transform.position, Quaternion.identity);
        Combo1 = Combo + Combo1;
        Score(0);
        comboanimation.GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Opens the end-of-level window. At the mode's last level it shows the congratulation window.
    /// Otherwise it advances levels, stores the new level in levelnoUpdate, and after every
    /// even-numbered level asks for a store review when online and not yet rated.
    /// </summary>
    private void Nestlevels()
    {
        isGameOverScreen = true;
        camera3.gameObject.active = true;
        if (SGS.ModeNo == 0 && levels == 15 || SGS.ModeNo == 1 && levels == PatternPosition.LevelsOfUpdate.Count)
        {
            gameoverwindow.SetActiveRecursively(true);
            gamecongarts.text = "Congratulation..!!";
        }
        else
        {
            SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo] = levels= levels + 1;
            // levels - 1 is the level just finished. After level 2, levels becomes 3 and 2 % 2 ==
            // 0, so the prompt appears; after level 3 it does not.
            if (IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection() && !SGS.CurrentTiller.IsAleradyRatedUpdate[SGS.ModeNo] && (levels-1) % 2==0)
            {
                SGS.IsInReview = true;

                Prime31.EtceteraAndroid.askForReviewNow("Do you like this game?", "Please rate us on app store and get 5 moves free", false);
            }
            nestleve.SetActiveRecursively(true);
        }

        popup.SetActiveRecursively(true);
        GetComponent<AudioSource>().Stop();
        nestleve.GetComponent<AudioSource>().Play();

    }


    /// <summary>
    /// Refreshes the purchased-moves label from PlayerPrefs.
    /// </summary>
    public void CheckPurchased()
    {
        purchasedmoves.text = PlayerPrefs.GetInt("purchasedmoves", 0).ToString();
    }

    /// <summary>
    /// Shows the store: camera3, the popup frame and the in-app window.
    /// </summary>
    private void StoreWindow()
    {
        camera3.gameObject.active = true;
        popup.SetActiveRecursively(true);
        Inapp.SetActiveRecursively(true);
       
    }


    /// <summary>
    /// Restores the level's starting state for a retry. The saved score goes back to prevscore, the
    /// shown and banked score to the opening score newgame stored, and extra moves to their saved
    /// start. leveler runs before Start rebuilds.
    /// </summary>
    private void retriesN()
    {
        SGS.CurrentTiller.scoreUpdate[SGS.ModeNo] = prevscore; //score reset
        SGS.CurrentTiller.scoreShown[SGS.ModeNo] = scorer_final = SGS.CurrentTiller.origPrevScoreUpdate[SGS.ModeNo];
        score_T.text = "" +  SGS.CurrentTiller.origPrevScoreUpdate[SGS.ModeNo].ToString().PadLeft(5, '0');
        SGS.SavePlayerProgress();
        scorer_final = SGS.CurrentTiller.origPrevScoreUpdate[SGS.ModeNo]; // score reset
        score_1 = scorer_final;
        leveler();
        extramoves = SGS.CurrentTiller.prevtramovesUpdate[SGS.ModeNo];
    }

    /// <summary>
    /// Same restore as retriesN; the caller decides whether levels steps back first.
    /// </summary>
    private void retriesG()
    {
        SGS.CurrentTiller.scoreUpdate[SGS.ModeNo] = prevscore; //score reset
        SGS.CurrentTiller.scoreShown[SGS.ModeNo] = scorer_final = SGS.CurrentTiller.origPrevScoreUpdate[SGS.ModeNo];
        score_T.text = "" + SGS.CurrentTiller.origPrevScoreUpdate[SGS.ModeNo].ToString().PadLeft(5, '0');
        SGS.SavePlayerProgress();
        score_1 = scorer_final; // score reset
        leveler();
        extramoves = SGS.CurrentTiller.prevtramovesUpdate[SGS.ModeNo];
    }

    /// <summary>
    /// Sets board size, camera distance, points per cell, backdrop and combo scale, and combo delay
    /// per level; smaller grids pay more per cell. Mode 0 goes from 16 cells at 10 points on levels
    /// 1–3 to 8 at 30 on levels 13–15, and mode 1 from 16 on levels 1–6 to 10 on 17–20. Mode 0
    /// levels 1–2 change only multiplier, and levels outside every band change nothing.
    /// </summary>
    private void leveler()
    {
        if (SGS.ModeNo == 0)
        {
            if (levels == 4 || levels == 5 || levels == 6)
            {
                this.levelshifter = 14;
                this.camposition = 21.5f;
                this.points = 15;
                this.planescale = 15f;
                this.comboscale = 0.05f;
                this.multiplier = 2.0f;
                this.timer = 0.8f;

            }
            else if (levels == 9 || levels == 8 || levels == 7)
            {
                this.levelshifter = 12;
                this.camposition = 19f;
                this.points = 20;
                this.planescale = 13f;
                this.comboscale = 0.04f;
                this.timer = 0.7f;

            }
            else if (levels == 10 || levels == 11 || levels == 12)
            {
                this.levelshifter = 10;
                this.camposition = 16.5f;
                this.points = 25;
                this.planescale = 11f;
                this.comboscale = 0.03f;
                this.timer = 0.7f;
            }
            else if (levels == 15 || levels == 14 || levels == 13)
            {
                this.levelshifter = 8;
                this.camposition = 14f;
                this.points = 30;
                this.planescale = 9f;
                this.comboscale = 0.02f;
                this.timer = 0.6f;

            }
            else if (levels == 3)
            {
                this.levelshifter = 16;
                this.camposition = 24.5f;
                this.points = 10;
                this.planescale = 17f;
                this.comboscale = 0.06f;
                this.multiplier = 5.3f;

            }
            else if (levels == 1 || levels == 2)
            {
                this.multiplier = 5.3f;
            }
        }
        else if (SGS.ModeNo == 1)
        {
            if (levels >= 7 && levels <= 12)
            {
                this.levelshifter = 14;
                this.camposition = 21.5f;
                this.points = 15;
                this.planescale = 15f;
                this.comboscale = 0.05f;
                this.timer = 0.8f;

            }
            else if (levels >= 13 && levels <= 16)
            {
                this.levelshifter = 12;
                this.camposition = 19f;
                this.points = 20;
                this.planescale = 13f;
                this.comboscale = 0.04f;
                this.timer = 0.7f;

            }
            else if (levels >= 17 && levels <= 20)
            {
                this.levelshifter = 10;
                this.camposition = 16.5f;
                this.points = 25;
                this.planescale = 11f;
                this.comboscale = 0.03f;
                this.timer = 0.7f;
            }
            else if (levels >= 1 && levels <= 6)
            {
                this.levelshifter = 16;
                this.camposition = 24.5f;
                this.points = 10;
                this.planescale = 17f;
                this.comboscale = 0.06f;
                this.multiplier = 5.3f;

            }
        }

    }

    /// <summary>
    /// Elastically scales the pressed colour button to (dista, 1.5, dista) over 0.5 s: 1 on press
    /// and 1.4 on release.
    /// </summary>
    private void buttonmatrix(float dista)
    {
        Animate.Instance.ScaleTo(1, buttoncolo.transform, new Vector3(dista, 1.5f, dista), 0.5f, 0.0f, Ease.EaseOutElastic);
    }

    
    /// <summary>
    /// Pushes the label that belongs to the pressed button to z = dista, then brings it back after
    /// 0.2 s. For names outside the switch, the hit object itself moves.
    /// </summary>
    private void easetextmatrix(float dista, GameObject tempor)
    {
        switch (tempor.name)
        {
            case ("mainmenu"):
                tempor = mainmenu;
                break;
            case ("sound"):
                tempor = sound;
                break;
            case ("store"):
                tempor = store;
                break;
            case ("share"):
                tempor = share;
                break;
            case ("retry_G"):
                tempor = retry_G;
                break;
            case ("retry_N"):
                tempor = retry_N;
                break;
            case ("nextlevel"):
                tempor = nextlevel;
                break;
            case ("RemoveAds"):
                tempor = RemoveAds;
                break;
            case ("tenmoves"):
                tempor = tenmoves;
                break;
            case ("twentyfivemoves"):
                tempor = twentyfivemoves;
                break;
            case ("RestorePurchase"):
                tempor = RestorePurchase;
                break;
            case ("point"):
                tempor = point;
                break;
            case ("yes"):
                tempor = yes;
                break;
            case ("no"):
                tempor = no;
                break;
        }

        // The start position goes to the coroutine as a Vector3 struct copy, so a later press that
        // overwrites temprec does not change it.
        temprec = vPopup = tempor.transform.position;
        vPopup.z = dista;
        Animate.Instance.MoveTo(1, tempor.transform, vPopup, 0.3f, 0.0f, Ease.EaseOutElastic);
        StartCoroutine(reversetex(temprec, tempor));
    }

    /// <summary>
    /// The same press motion for the button mesh. reverse() returns it and completes the press by
    /// setting Downevent.
    /// </summary>
    private void easematrix(float dista, GameObject tempor)
    {
        switch (tempor.name)
        {
            case ("mainmenu"):
                tempor = mainmenu_Butt;
                break;
            case ("sound"):
                tempor = sound_Butt;
                break;
            case ("store"):
                tempor = store_Butt;
                break;
            case ("share"):
                tempor = share_Butt;
                break;
            case ("retry_N"):
                tempor = retry_Butt_N;
                break;
            case ("retry_G"):
                tempor = retry_Butt_G;
                break;
            case ("nextlevel"):
                tempor = nextlevel_Butt;
               break;
            case ("RemoveAds"):
                tempor = RemoveAds_Butt;
                break;
            case ("tenmoves"):
                tempor = tenmoves_Butt;
                break;
            case ("twentyfivemoves"):
                tempor = twentyfivemoves_Butt;
                break;
            case ("RestorePurchase"):
                tempor = RestorePurchase_Butt;
                break;
            case ("point"):
                tempor = point_Butt;
                break;
            case ("yes"):
                tempor = yes_Butt;
                break;
            case ("no"):
                tempor = no_Butt;
                break;
        }

        temprec = vPopup = tempor.transform.position;
        vPopup.z = dista;
        Animate.Instance.MoveTo(1, tempor.transform, vPopup, 0.3f, 0.0f, Ease.EaseOutElastic);
        StartCoroutine(reverse(temprec, tempor));
    }
    /// <summary>
    /// Returns a pressed button: store buttons get their shape back at once, after 0.2 s the normal
    /// texture returns and the button moves home, and 0.3 s later the press counts as done. The
    /// switch reads the name of the object that moved, so Downevent is set only for names listed
    /// there; sound clears the press instead, since its toggle already ran.
    /// </summary>
    private IEnumerator reverse(Vector3 reverval, GameObject originally)
    {
        if (isStoreButton == true)
        {
            if (originally.name == "mainmenu")
            {
                originally.transform.localScale = new Vector3(0.97f, 1.0f, 0.5f);
            }
            else
            {
                originally.transform.localScale = new Vector3(1.3f, 1.0f, 0.5f);
            }
            originally.transform.localRotation = Quaternion.identity;
        }
        yield return new WaitForSeconds(0.2f);
        if (originally.GetComponent<Renderer>().material != null)
        {
            originally.GetComponent<Renderer>().material.mainTexture = original;
        }

        Animate.Instance.MoveTo(1, originally.transform, reverval, 0.3f, 0.0f, Ease.EaseOutElastic);
        yield return new WaitForSeconds(0.3f);
        // Downevent arrives about 0.5 s after the press, so no action runs sooner, however quick
        // the release.
        switch (originally.name)
        {
            
            case ("mainmenu"):
                Downevent = true;
                break;
            case ("sound"):
                tempo = null;
                Upevent = false;
                Downevent = false;
                break;
            case ("store"):
                Downevent = true;
                break;
            case ("share"):
                Downevent = true;
                break;
            case ("retry"):
                Downevent = true;
                break;
            case ("main_mmm"):
                Downevent = true;
                break;
            case ("RemoveAds"):
                Downevent = true;
                break;
            case ("tenmoves"):
                Downevent = true;
                break;
            case ("twentyfivemoves"):
                Downevent = true;
                break;
            case ("RestorePurchase"):
                Downevent = true;
                break;
            case ("point"):
                Downevent = true;
                break;
            case ("nextlevel"):
                Downevent = true;
                break;
            case ("yes"):
                Downevent = true;
                break;
            case ("no"):
                Downevent = true;
                break;
        }
    }
    /// <summary>
    /// Moves the label back to its start after 0.2 s.
    /// </summary>
    private IEnumerator reversetex(Vector3 reverval, GameObject originally)
    {
        yield return new WaitForSeconds(0.2f);
        Animate.Instance.MoveTo(1, originally.transform, reverval, 0.3f, 0.0f, Ease.EaseOutElastic);
    }

    /// <summary>
    /// Looks up the points price of one move by level. Mode 0 runs from 2000 at level 1 to 11000 at
    /// level 15, and mode 1 from 1500 to 11000 at level 20; other levels keep the previous price.
    /// Both labels are padded to five digits, so 2000 shows as 02000.
    /// </summary>
    private void moveprice()
    {
        if (SGS.ModeNo == 0)
        {
            switch (levels)
            {
                case 1:
                    moveprices = 2000;
                    break;
                case 2:
                    moveprices = 2500;
                    break;
                case 3:
                    moveprices = 3000;
                    break;
                case 4:
                    moveprices = 3500;
                    break;
                case 5:
                    moveprices = 4500;
                    break;
                case 6:
                    moveprices = 5000;
                    break;
                case 7:
                    moveprices = 5500;
                    break;
                case 8:
                    moveprices = 6500;
                    break;
                case 9:
                    moveprices = 7000;
                    break;
                case 10:
                    moveprices = 7500;
                    break;
                case 11:
                    moveprices = 8500;
                    break;
                case 12:
                    moveprices = 9000;
                    break;
                case 13:
                    moveprices = 9500;
                    break;
                case 14:
                    moveprices = 10500;
                    break;
                case 15:
                   moveprices = 11000;
                    break;

            }
        }

        if (SGS.ModeNo == 1)
        {
            switch (levels)
            {
                case 1:
                    moveprices = 1500;
                    break;
                case 2:
                    moveprices = 2000;
                    break;
                case 3:
                    moveprices = 2500;
                    break;
                case 4:
                    moveprices = 3000;
                    break;
                case 5:
                    moveprices = 3500;
                    break;
                case 6:
                    moveprices = 4000;
                    break;
                case 7:
                    moveprices =4500;
                    break;
                case 8:
                    moveprices = 5000;
                    break;
                case 9:
                    moveprices = 5500;
                    break;
                case 10:
                    moveprices = 6000;
                    break;
                case 11:
                    moveprices = 6500;
                    break;
                case 12:
                    moveprices = 7000;
                    break;
                case 13:
                    moveprices = 7500;
                    break;
                case 14:
                    moveprices = 8000;
                    break;
                case 15:
                     moveprices = 8500;
                    break;
                case 16:
                    moveprices = 9000;
                    break;
                case 17:
                    moveprices = 9500;
                    break;
                case 18:
                    moveprices = 10000;
                    break;
                case 19:
                    moveprices = 10500;
                    break;
                case 20:
                    moveprices = 11000;
                    break;

            }
        }


        movesprice.text = moveprices.ToString().PadLeft(5, '0');
        movesprice1.text = moveprices.ToString().PadLeft(5, '0');

        // White only when the shown score is strictly above the price.
        if (SGS.CurrentTiller.scoreShown[SGS.ModeNo] > moveprices)
        {
            pointtext.topColor = Color.white;
            pointtext.botColor = Color.white;
        }
        else
        {
            pointtext.topColor = Color.red;
            pointtext.botColor = Color.red;
        }
    }
    /// <summary>
    /// Per-colour cube counts filled by traceme. nocolor is how many of the six colours are gone
    /// from the board.
    /// </summary>
    private int blue = 0;
    int red = 0;
    int magenta = 0;
    int yellow = 0;
    int green = 0;
    int cyan = 0;
    private int nocolor = 0;
    /// <summary>
    /// Just a funtion to trace at nocolors
    /// </summary>
    /// 
    private void traceme()
    {
        // Every counter restarts, so each trace counts the board afresh.
        this.nocolor = this.blue = this.red = this.magenta = this.yellow = this.green = this.cyan = 0;


        for (int i = 0; i <= noofcubes - 1; i++)
        {
            for (int j = 0; j <= noofcubes - 1; j++)
            {
                // colornumber uses the rot_val order: 0 magenta through 5 blue.
                switch (box[i, j].GetComponent<Logic>().colornumber)
                {
                    case 0:
                        magenta++;
                        break;
                    case 1:
                        red++;
                        break;
                    case 2:
                        cyan++;
                        break;
                    case 3:
                        green++;
                        break;
                    case 4:
                        yellow++;
                        break;
                    case 5:
                        blue++;
                        break;
                }

            }
        }
        // A board holding only red, cyan and blue gives nocolor = 3.
        if (magenta == 0)
        {
            nocolor++;
        }
        if (red == 0)
        {
            nocolor++;
        }
        if (cyan == 0)
        {
            nocolor++;
        }
        if (green == 0)
        {
            nocolor++;
        }
        if (yellow == 0)
        {
            nocolor++;
        }
        if (blue == 0)
        {
            nocolor++;
        }

        // Cleared so that Score triggers the trace once per level; Start sets it again.
        storepopappear = false;
        StartCoroutine("purchaseatleastone");
    }

    /// <summary>
    /// After combotimer, prices the move and opens the buy prompt only when exactly three colours
    /// are gone and the shown score is strictly above the price. isBuyWindow then holds colour
    /// clicks until yes or no.
    /// </summary>
    private IEnumerator purchaseatleastone()
    {
        yield return new WaitForSeconds(combotimer);
        moveprice();
        if (nocolor == 3 && SGS.CurrentTiller.scoreShown[SGS.ModeNo] > moveprices)
        {
            Storebool = true;
            camera3.gameObject.active = true;
            Alertme.SetActiveRecursively(true);
            isBuyWindow = true;
        }
    }
    /// <summary>
    /// Sends the score to leader board.
    /// </summary>
    private void highscoresender()
    {
        string playerName;
        // Logged-out players post as "Guest"; the status test ignores case.
        if (IxlaVel.Gaming.Engine._PGS.CurrentProfile.Status.ToLower() == "logout")
        {
            playerName = "Guest";
        }
        else
        {
            playerName = IxlaVel.Gaming.Engine._PGS.CurrentProfile.FirstName;
        }

        // Names are cut to their first five characters, so "Player1234" becomes "Playe".
        if (playerName.Length >= 5) 
        {
            playerName = playerName.Substring(0, 5);
        }
      
        // The mode's shown score goes both to the local high-score table and to the online
        // leaderboard.
        HighScoreManager.saveHighScore(SGS.CurrentTiller.scoreShown[SGS.ModeNo], playerName,"ColorContagious");
        HighScoreManager.submitScoreToLeaderboard(SGS.CurrentTiller.scoreShown[SGS.ModeNo], "LEADERBOARD_ID_PLACEHOLDER");
    }

    /// <summary>
    /// Saves a level summary for code 2 starts. It empties the saved grid lists and stores level,
    /// combo, the current score_1, moves, the snapshot values and both outcome flags, with no cell
    /// data, since the next start builds a new board.
    /// </summary>
    private void NextSaveDetails()
    {
        SGS.CurrentTiller.box_colorUpdate[SGS.ModeNo].Clear();  
        SGS.CurrentTiller.box_checkerUpdate[SGS.ModeNo].Clear();
        SGS.CurrentTiller.box_gameovercheckerUpdate[SGS.ModeNo].Clear();

        SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo] = levels;
        SGS.CurrentTiller.comboUpdate[SGS.ModeNo] = Combo1;
        SGS.CurrentTiller.scoreUpdate[SGS.ModeNo] = score_1;

        SGS.CurrentTiller.movesUpdate[SGS.ModeNo] = moves;
        SGS.CurrentTiller.extramovesUpdate[SGS.ModeNo] = extramoves;
        SGS.CurrentTiller.color_valueUpdate[SGS.ModeNo] = colorvalue;
        SGS.CurrentTiller.reduceUpdate[SGS.ModeNo] = reduced;
        SGS.CurrentTiller.precoreUpdate[SGS.ModeNo] = prevscore;
        SGS.CurrentTiller.prevpurchsdmoveUpdate[SGS.ModeNo] = prevpurchasedmoves;
        SGS.CurrentTiller.prevtramovesUpdate[SGS.ModeNo] = prevextramoves;

        SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo] = gameovercondition;
        SGS.CurrentTiller.nextlevconUpdate[SGS.ModeNo] = nextcondition;

        SGS.SavePlayerProgress();
    }
    /// <summary>
    /// Saves the full board for a code 1 restore. resume false keeps the combo and prevscore.
    /// resume true zeroes the combo and stores prevscore as precore only while an end window is
    /// open, 0 otherwise. Cells are written as one list per row for colour, checker and
    /// gameoverchecker.
    /// </summary>
    private void SaveDetails(bool resume)
    {
        if (!resume)
        {
            SGS.CurrentTiller.precoreUpdate[SGS.ModeNo] = prevscore;
            SGS.CurrentTiller.comboUpdate[SGS.ModeNo] = Combo1;
        }
        else
        {
            SGS.CurrentTiller.comboUpdate[SGS.ModeNo] = 0;
            if (!isGameOverScreen)
            {
                SGS.CurrentTiller.precoreUpdate[SGS.ModeNo] = 0;
            }
            else
            {

                SGS.CurrentTiller.precoreUpdate[SGS.ModeNo] = prevscore;
            }
          
        }
        SGS.CurrentTiller.box_colorUpdate[SGS.ModeNo].Clear();  
        SGS.CurrentTiller.box_checkerUpdate[SGS.ModeNo].Clear();
        SGS.CurrentTiller.box_gameovercheckerUpdate[SGS.ModeNo].Clear();
        SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo] = levels;
       
        SGS.CurrentTiller.movesUpdate[SGS.ModeNo] = moves;
        SGS.CurrentTiller.extramovesUpdate[SGS.ModeNo] = extramoves;
        SGS.CurrentTiller.color_valueUpdate[SGS.ModeNo] = colorvalue;
        SGS.CurrentTiller.reduceUpdate[SGS.ModeNo] = reduced;
        SGS.CurrentTiller.scoreUpdate[SGS.ModeNo] = scorer_final;
        SGS.CurrentTiller.prevpurchsdmoveUpdate[SGS.ModeNo] = prevpurchasedmoves;
        SGS.CurrentTiller.prevtramovesUpdate[SGS.ModeNo] = prevextramoves;
        for (int i = 0; i <= noofcubes - 1; i++)
        {
            SGS.CurrentTiller.box_colorUpdate[SGS.ModeNo].Add(new List<int>());
            SGS.CurrentTiller.box_gameovercheckerUpdate[SGS.ModeNo].Add(new List<bool>());
            SGS.CurrentTiller.box_checkerUpdate[SGS.ModeNo].Add(new List<bool>());
            for (int j = 0; j <= noofcubes - 1; j++)
            {
                // box_s is re-read from box so that the saved flags come from the live components.
                box_s[i, j] = box[i, j].GetComponent<Logic>();
                SGS.CurrentTiller.box_colorUpdate[SGS.ModeNo][i].Add(box_s[i, j].colornumber);
                SGS.CurrentTiller.box_checkerUpdate[SGS.ModeNo][i].Add(box_s[i, j].checker);
                SGS.CurrentTiller.box_gameovercheckerUpdate[SGS.ModeNo][i].Add(box_s[i, j].gameoverchecker);
            }
        }
        SGS.SavePlayerProgress();
    }

    /// <summary>
    /// Restores a code 1 save. It reads progress, applies the saved level's settings through
    /// leveler, copies the counters back, then rebuilds the cubes with resumegames, which sizes the
    /// grid from the levelshifter just set.
    /// </summary>
    private void LoadDetails()
    {
        SGS.LoadPlayerProgress();
        if (PlayerPrefs.HasKey("ResumeGame"))
        {
            SGS.UpdateVersion();
        }
        levels = SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo];
        leveler();
        Combo1 = SGS.CurrentTiller.comboUpdate[SGS.ModeNo];
        prevscore = SGS.CurrentTiller.precoreUpdate[SGS.ModeNo];
        prevpurchasedmoves = SGS.CurrentTiller.prevpurchsdmoveUpdate[SGS.ModeNo]; // Moves logic
        firstPurchase = prevpurchasedmoves;
        prevextramoves = SGS.CurrentTiller.prevtramovesUpdate[SGS.ModeNo];
        scorer_final = SGS.CurrentTiller.scoreUpdate[SGS.ModeNo];
        moves = SGS.CurrentTiller.movesUpdate[SGS.ModeNo];
        reduced = SGS.CurrentTiller.reduceUpdate[SGS.ModeNo];
        extramoves = SGS.CurrentTiller.extramovesUpdate[SGS.ModeNo];
        colorvalue = SGS.CurrentTiller.color_valueUpdate[SGS.ModeNo];
        prevReduce=SGS.CurrentTiller.prevReduce[SGS.ModeNo];
        resumegames();
        }

    /// <summary>
    /// Picks the level for a code 2 start, then builds a new board with newgame.
    /// </summary>
    private void NextLoadDetails()
    {
        SGS.LoadPlayerProgress();
        if (PlayerPrefs.HasKey("ResumeGame"))
        {
            SGS.UpdateVersion();
        }

        // After a game over, a finished game of this mode keeps the current level. A saved level
        // of 0 counts as level 1.
        if (SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo])
        {
            if (SGS.ModeNo == 0 ? IxlaVel.Gaming.Engine._PGS.CurrentProfile.isGameComplete : IxlaVel.Gaming.Engine._PGS.CurrentProfile.isGameCompletePattern)
            {
               SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo] = levels;
            }
            if (SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo] == 0)
            {
                levels = 1;
            }
            else
            {
                levels = SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo];
                scorer_final = SGS.CurrentTiller.precoreUpdate[SGS.ModeNo];
            }
        }
        else if (nextcondition)
        {
            // nextcondition belongs to this instance, so this branch applies when a button reruns
            // Start after a win in this scene; it saves and keeps the advanced level.
            SaveDetails(false);
            SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo] = levels; 
        }
        else if (SGS.CurrentTiller.nextlevconUpdate[SGS.ModeNo])
        {
            levels = SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo];
        }
        else if (SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo] < 15 || (SGS.ModeNo == 1 && levels <PatternPosition.LevelsOfUpdate.Count))
        {
            NextSaveDetails();
            levels = SGS.CurrentTiller.levelnoUpdate[SGS.ModeNo];
        }
        leveler();
        newgame();
        // Unless the last round was lost, the purchase spend restarts and the banked score comes
        // from the saved summary.
        if(!SGS.CurrentTiller.gameoveconUpdate[SGS.ModeNo])
        {
            prevReduce = 0;
            scorer_final = SGS.CurrentTiller.scoreUpdate[SGS.ModeNo];
        }
        prevpurchasedmoves = PlayerPrefs.GetInt("purchasedmoves", 0);
    }
    
    /// <summary>
    /// Builds a fresh board for the current level. It stamps the start time, allocates the grid,
    /// sets the move budget, fills colours, clears level counters, and snapshots the starting score
    /// and counts that retries and Score rely on.
    /// </summary>
    private void newgame()
    {
        PlayerPrefs.SetFloat("AverageGamePlay", Time.realtimeSinceStartup);
        levls.text = levels.ToString().PadLeft(2, '0');
        noofcubes = levelshifter;
        box = new GameObject[noofcubes, noofcubes];
        box_s = new Logic[noofcubes, noofcubes];


        if (SGS.ModeNo == 0)
        {
            // Mode 0 starts at 38 and loses two per level after the fill, so level 1 has 36 moves
            // and level 15 has 8.
            moves = 38;
        }
        else if (SGS.ModeNo == 1)
        {
            // Mode 1 gives 36 moves on levels 1–4, then two fewer every two levels, down to 20 on
            // levels 19–20.
            if (levels <= 4) //1 to 4
            {
                moves = 36;
            }
            else if (levels == 5 || levels == 6)
            {
                moves = 34;
            }
            else if (levels == 7 || levels == 8)
            {
                moves = 32;
            }
            else if (levels == 9 || levels == 10)
            {
                moves = 30;
            }
            else if (levels == 11 || levels == 12)
            {
                moves = 28;
            }
            else if (levels == 13 || levels == 14)
            {
                moves = 26;
            }
            else if (levels == 15 || levels == 16)
            {
                moves = 24;
            }
            else if (levels == 17 || levels == 18)
            {
                moves = 22;
            }
            else if (levels == 19 || levels == 20)
            {
                moves = 20;
            }

        }

        // Reopens play: Score spends extra moves again and resumes its win and loss checks.
        this.extramover = false;
        this.once = true;
        if (SGS.ModeNo == 0)
        {
            for (int i = 0; i <= noofcubes - 1; i++)
            {
                for (int j = 0; j <= noofcubes - 1; j++)
                {
                    // Integer Random.Range excludes the upper bound, so colours fall in 0–5.
                    int randomColor = UnityEngine.Random.Range(0, rot_val.Length);
                    box[i, j] = UnityEngine.Object.Instantiate(Pallan, new Vector3(100.0f, 100.0f, 0.0f) + new Vector3(j, -i, 0.0f), rot_val[randomColor]) as GameObject;
                    box_s[i, j] = box[i, j].GetComponent<Logic>();
                    box[i, j].GetComponent<Logic>().colornumber = randomColor;
                    box_s[i, j].checker = false;
                    // Box_num is the anti-diagonal index that Checking uses to time the wave; cell
                    // (2, 3), for example, fills at step 5.
                    box_s[i, j].Box_num = i + j;


                    // Texture by aspect band: 0.50–0.58, 0.58–0.67 and 0.67–0.79. Values on a
                    // bound or outside keep the prefab's texture.
                    if (aspectRatio >0.50f && aspectRatio < 0.58f)
                    {
                        box[i, j].GetComponent<Renderer>().material.mainTexture = ipad3Tex;
                    }
                    else if (aspectRatio > 0.58f && aspectRatio < 0.67f)
                    {
                        box[i, j].GetComponent<Renderer>().material.mainTexture = iPhoneTex;
                    }
                    else if (aspectRatio > 0.67f && aspectRatio < 0.79f)
                    {
                        box[i, j].GetComponent<Renderer>().material.mainTexture = iPad1tex;
                    }
                }
            }
        }

        if (SGS.ModeNo==1)
        {
            // The pattern entry sits at index level - 1, and a saved level of 0 uses entry 0.
            // Field 3 holds the grid side, and fields 1 and 2 hold comma lists of cell numbers.
            if (SGS.CurrentTiller.levelnoUpdate[ 1]==0)
            {
                 noofcubes = int.Parse(PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1]][3].Trim());
            }
            else
            {
                noofcubes = int.Parse(PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1]-1][3].Trim());
            }

            for (int i = 0; i < noofcubes; i++)
            {
                for (int j = 0; j < noofcubes; j++)
                {
                    setVal[i, j] = 0;
                }
            }

            if (SGS.CurrentTiller.levelnoUpdate[1] == 0)
            {
                cc = PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1]][1];
            }
            else
            {
               cc = PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1] - 1][1];
            }
          
            // Cell numbers count from 1 along rows. With side n, d % n != 0 gives row d / n and
            // column d % n - 1, and a multiple of n is the last column of row d / n - 1. For n =
            // 16, 17 maps to (1, 0) and 32 to (1, 15).
            c = cc.Split(new char[] { ',' });
            foreach (var d in c)
            {
                if (int.Parse(d) % noofcubes != 0)
                {
                    setVal[int.Parse(d) / noofcubes, (int.Parse(d) % noofcubes) - 1] = 1;
                }
                else
                {
                    setVal[(int.Parse(d) / noofcubes)-1, noofcubes - 1] = 1;
                }
            }

            if (SGS.CurrentTiller.levelnoUpdate[1] == 0)
            {
                cc = PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1]][2];
            }
            else
            {
                cc = PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1] - 1][2];
            } 
            c = cc.Split(new char[] { ',' });
            foreach (var d in c)
            {
                if (int.Parse(d) % noofcubes != 0)
                {
                    setVal[int.Parse(d) / noofcubes, (int.Parse(d) % noofcubes) - 1] = 2;
                }
                else
                {
                    setVal[(int.Parse(d) / noofcubes) - 1, noofcubes - 1] = 2;
                }
            }

            // One colour for every pattern cell, stored as PrevColorNo so that restores and
            // SetColorAgain can bring it back.
            int cNo = UnityEngine.Random.Range(0, 6);

            for (int i = 0; i <= noofcubes - 1; i++)
            {
                for (int j = 0; j <= noofcubes - 1; j++)
                {
                    int randomColor = 0;

                    if (setVal[i, j] == 1)
                    {
                        colorNo = cNo;
                        SGS.CurrentTiller.PrevColorNo = cNo;
                        box[i, j] = UnityEngine.Object.Instantiate(Pallan, new Vector3(100.0f, 100.0f, 0.0f) + new Vector3(j, -i, 0.0f), rot_val[cNo]) as GameObject;
                        box_s[i, j] = box[i, j].GetComponent<Logic>();
                        box[i, j].GetComponent<Logic>().colornumber = cNo;
                    }
                    else if (setVal[i, j] == 2)
                    {
                        // Cells marked 2 redraw until their colour differs from the pattern
                        // colour.
                        do
                        {
                            randomColor = UnityEngine.Random.Range(0, 6);
                        } while (randomColor == cNo); 
                        box[i, j] = UnityEngine.Object.Instantiate(Pallan, new Vector3(100.0f, 100.0f, 0.0f) + new Vector3(j, -i, 0.0f), rot_val[randomColor]) as GameObject;
                        box_s[i, j] = box[i, j].GetComponent<Logic>();
                        box[i, j].GetComponent<Logic>().colornumber = randomColor;
                    }
                    else
                    {
                        randomColor = UnityEngine.Random.Range(0, rot_val.Length);
                        box[i, j] = UnityEngine.Object.Instantiate(Pallan, new Vector3(100.0f, 100.0f, 0.0f) + new Vector3(j, -i, 0.0f), rot_val[randomColor]) as GameObject;
                        box_s[i, j] = box[i, j].GetComponent<Logic>();
                        box[i, j].GetComponent<Logic>().colornumber = randomColor;
                    }

                    box_s[i, j].checker = false;
                    box_s[i, j].Box_num = i + j;
                   

                    if (aspectRatio > 0.50f && aspectRatio < 0.58f)
                    {
                        box[i, j].GetComponent<Renderer>().material.mainTexture = ipad3Tex;
                    }
                    else if (aspectRatio > 0.58f && aspectRatio < 0.67f)
                    {
                        box[i, j].GetComponent<Renderer>().material.mainTexture = iPhoneTex;
                    }
                    else if (aspectRatio > 0.67f && aspectRatio < 0.79f)
                    {
                        box[i, j].GetComponent<Renderer>().material.mainTexture = iPad1tex;
                    }
                }
            }
        }

        // Combo, purchase tally and combo total restart for the level.
        this.Combo = (this.reduced = (this.Combo1 = 0));
        if (SGS.ModeNo==0)
        {
            moves -= levels * 2;
        }
       
        if (this.purchasemove)
        {
            PlayerPrefs.SetInt("purchasedmoves", this.prevpurchasedmoves);
            this.purchasedmoves.text = PlayerPrefs.GetInt("purchasedmoves", 0).ToString();
            this.purchasemove = false;
        }
        // The level's opening banked score, which retriesN and retriesG restore.
        SGS.CurrentTiller.origPrevScoreUpdate[SGS.ModeNo] = scorer_final;
        SGS.SavePlayerProgress();
        this.prevscore = scorer_final; // current score reset
        this.prevextramoves = extramoves; // extra moves reset
        this.prevpurchasedmoves = PlayerPrefs.GetInt("purchasedmoves", 0);
        SGS.CurrentTiller.prevReduce[SGS.ModeNo] = 0;
        SGS.SavePlayerProgress();
    }





    /// <summary>
    /// Rebuilds the cubes from the saved lists: each colour gives the cube its rot_val orientation
    /// and colornumber, and the ownership flags come back as saved. In mode 1 the pattern markers
    /// are rebuilt first with newgame's parsing, and pattern cells lose their flags and take
    /// PrevColorNo.
    /// </summary>
    private void resumegames()
    {
        levls.text = levels.ToString().PadLeft(2, '0');

        if (SGS.ModeNo == 1)
        {
            if (SGS.CurrentTiller.levelnoUpdate[1] == 0)
            {
                noofcubes = int.Parse(PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1]][3].Trim());
            }
            else
            {
                noofcubes = int.Parse(PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1] - 1][3].Trim());
            }

            for (int i = 0; i < noofcubes; i++)
            {
                for (int j = 0; j < noofcubes; j++)
                {
                    setVal[i, j] = 0;
                }
            }
            if (SGS.CurrentTiller.levelnoUpdate[1] == 0)
            {
                cc = PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1]][1];
            }
            else
            {
                cc = PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1] - 1][1];
            }
            c = cc.Split(new char[] { ',' });
            foreach (var d in c)
            {
                if (int.Parse(d) % noofcubes != 0)
                {
                    setVal[int.Parse(d) / noofcubes, (int.Parse(d) % noofcubes) - 1] = 1;
                }
                else
                {
                    setVal[(int.Parse(d) / noofcubes) - 1, noofcubes - 1] = 1;
                }
            }
           
            if (SGS.CurrentTiller.levelnoUpdate[1] == 0)
            {
                cc = PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1]][2];
            }
            else
            {
                cc = PatternPosition.LevelsOfUpdate[SGS.CurrentTiller.levelnoUpdate[1] - 1][2];
            } 
            c = cc.Split(new char[] { ',' });
            foreach (var d in c)
            {
                if (int.Parse(d) % noofcubes != 0)
                {
                    setVal[int.Parse(d) / noofcubes, (int.Parse(d) % noofcubes) - 1] = 2;
                }
                else
                {
                    setVal[(int.Parse(d) / noofcubes) - 1, noofcubes - 1] = 2;
                }
            }
        }
        // The grid is sized by levelshifter, so the saved lists need at least that many rows and
        // columns.
        noofcubes = levelshifter;
        box = new GameObject[noofcubes, noofcubes];
        box_s = new Logic[noofcubes, noofcubes];
        
        for (int i = 0; i <= noofcubes - 1; i++)
        {
            
            for (int j = 0; j <= noofcubes - 1; j++)
            {
                box[i, j] = UnityEngine.Object.Instantiate(Pallan, new Vector3(100.0f, 100.0f, 0.0f) + new Vector3(j, -i, 0.0f), rot_val[SGS.CurrentTiller.box_colorUpdate[SGS.ModeNo][i][j]]) as GameObject;
                // Here the texture follows the exact screen height rather than the aspect ratio:
                // 1024 and 2048 or 1136 have set textures, and other heights keep the prefab's.
                if (Screen.height == 1024)
                {
                   box[i, j].GetComponent<Renderer>().material.mainTexture= iPad1tex;
                }
                else if (Screen.height == 2048 || Screen.height == 1136)
                {
                  box[i, j].GetComponent<Renderer>().material.mainTexture= ipad3Tex;
                }
                else
                { 
                }
                box_s[i, j] = box[i, j].GetComponent<Logic>();
                box_s[i, j].checker = SGS.CurrentTiller.box_checkerUpdate[SGS.ModeNo][i][j];
                box_s[i, j].colornumber = SGS.CurrentTiller.box_colorUpdate[SGS.ModeNo][i][j];
                box_s[i, j].gameoverchecker = SGS.CurrentTiller.box_gameovercheckerUpdate[SGS.ModeNo][i][j];
                box_s[i, j].Box_num = i + j;

                if (SGS.ModeNo == 1 && setVal[i, j] == 1)
                {
                    box_s[i, j].gameObject.name = "PatternCube";
                    box_s[i, j].gameoverchecker = false;
                    box_s[i, j].checker = false;
                    box_s[i, j].colornumber = SGS.CurrentTiller.PrevColorNo;
                    box_s[i, j].endchecker = false;
                    first_value = -1;
                    second_value = -1;
                }

            }
        }
    }

    /// <summary>
    /// On pause, saves with the same rules as the main-menu button and marks purchases ready again.
    /// </summary>
    void OnApplicationPause()
    {
        m_inApp1.readytopurchase = true;
        if (gameovercondition == true && levels != 1)
        {
            NextSaveDetails();
            PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 2);
        }
        else if (nextcondition == true)
        {
            NextSaveDetails();
            PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 2);
        }
        else if (gameovercondition == true && levels == 1)
        {
            SaveDetails(true);
            PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 0);
        }
        else
        {
            SaveDetails(true);
            PlayerPrefs.SetInt("ResumeGame" + SGS.ModeNo.ToString(), 1);
        }


    }

    /// <summary>
    /// After a fill, refreshes box_s from box and pins every mode 1 pattern cell's colornumber back
    /// to PrevColorNo, the number checkWin in Score compares.
    /// </summary>
    public void SetColorAgain()
    {
        if (SGS.ModeNo == 1)
        {
            for (int i = 0; i <= noofcubes - 1; i++)
            {
                for (int j = 0; j <= noofcubes - 1; j++)
                {
                    box_s[i, j] = box[i, j].GetComponent<Logic>();
                    if (SGS.ModeNo == 1 && setVal[i, j] == 1)
                    {
                        box_s[i, j].colornumber = SGS.CurrentTiller.PrevColorNo;
                    }
                }
            }
        }
    }
}
