/*
 * Abstract base for one menu item under a parent SuperRidesMenu, which places its items at fixed
 * touch positions and rotates as a group. Start registers DrawRect and ResetRect with GameEngine
 * and reads the touch positions, degree steps and scales from the parent. Each DrawRect call
 * checks whether the item sits at the active touch position, with positions rounded to one
 * decimal. If it does, the item shows its selected texture and scale. Otherwise it shows its
 * regular texture and is shrunk. The call then refreshes rectButton, the screen rectangle that
 * Update hit-tests. A tap on that rectangle either posts the Action notification or sends Rotate
 * to the parent.
 */
using System;
using System.Collections;
using UnityEngine;
namespace IxlaVel.Gaming.Engine
{
    public abstract class _ChildRotation : MonoBehaviour
    {
        /// <summary>
        /// When true, posted notifications carry a NotificationData. It holds OptionName and the
        /// execution type that triggered the post.
        /// </summary>
        public bool IsSendData;
        public MenuExecutation ExecutaionType;
        public Font MenuFont;
        public string MenuName = string.Empty;
        public string OptionName = string.Empty;
        public string ImageName = string.Empty;
        public string Action = string.Empty;
        public string InnerText = string.Empty;
        Camera camGUI;
        Rect rectButton;
        TextMesh titleText;
        string textureName;
        Texture textureRegular, textureSelected;
        float scaleFactor;
        SuperRidesMenu parentData;
        Vector3[] touchPositions;
        int activeTouchPosition;
        int[] degreeSteps;
        /// <summary>
        /// isPlaySound starts true, so the selection sound plays on arrival at the active position.
        /// It is cleared once the sound has played, and set again whenever the item is drawn away
        /// from that position.
        /// </summary>
        bool isDistBaseSize = false, isPlaySound = true;
        float distOfTPosition, curDistOfTPosition;

        protected virtual void Start()
        {
            GameEngine.DrawRects.Add(new GameEngine.DrawRectDelegate(DrawRect));
            GameEngine.ResetRects.Add(new GameEngine.ResetRectDelegate(ResetRect));
            NotificationCentre.AddObserver(this, "GetNewTouchPosition");
            SetInnerText();
            camGUI = GameObject.FindWithTag("GUICamera").GetComponent<Camera>();
            // This call must come before the next lines, which read from parentData.
            GetNewTouchPosition();
            degreeSteps = parentData.DegreeSteps;
            activeTouchPosition = parentData.TouchPosition;
            isDistBaseSize = parentData.IsDistBaseSize;
            // Reference distance for distance-based sizing, measured from the active slot to the
            // next one. It requires activeTouchPosition + 1 to be a valid index.
            distOfTPosition = Vector2.Distance(touchPositions[activeTouchPosition], touchPositions[activeTouchPosition + 1]);
            titleText = GameObject.Find("UIBackGround/TitleLine/MenuText").GetComponent<TextMesh>();
            // The texture path drops spaces from both names. For example, MenuName "Main Menu"
            // with OptionName "Play Game" gives "_Models/UI/MainMenu/Textures/uiTexPlayGame", and
            // the selected texture adds "Selected" to that path.
            if (ImageName == string.Empty)
            {
                textureName = "_Models/UI/" + MenuName.Replace(" ", string.Empty) + "/Textures/uiTex" + OptionName.Replace(" ", string.Empty);
            }
            else
            {
                textureName = "_Models/UI/" + MenuName.Replace(" ", string.Empty) + "/Textures/uiTex" + ImageName.Replace(" ", string.Empty);
            }
            textureSelected = Resources.Load(textureName + "Selected") as Texture;
            textureRegular = Resources.Load(textureName) as Texture;
        }
        protected virtual void Update()
        {
            // The world rotation is reset every frame, so the item stays upright while its parent
            // turns.
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            if (rectButton.Contains(_IxlaVelInput.TouchUp))
            {
                _SFXController.AudioPlaySFX(0);
                if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPosition].x, 1)
                    && Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPosition].y, 1)
                    && (ExecutaionType == MenuExecutation.SelectionTap || ExecutaionType == MenuExecutation.Both))
                {
                    if (IsSendData)
                    {
                        NotificationCentre.PostNotification(new Notification(this, Action, new NotificationData(OptionName, OptionName, MenuExecutation.SelectionTap)));
                    }
                    else
                    {
                        NotificationCentre.PostNotification(new Notification(this, Action));
                    }
                }
                else
                {
                    // This branch is reached when the item is off the active position, or when
                    // taps do not execute. If the item is at the active position, every pass
                    // continues and nothing rotates. Otherwise the slot matching the item's
                    // position sends its degree step, so degreeSteps needs an entry for each touch
                    // position.
                    for (int i = 0; i < touchPositions.Length; i++)
                    {
                        if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPosition].x, 1)
                            && Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPosition].y, 1))
                        {
                            continue;
                        }
                        else if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[i].x, 1)
                            && Math.Round(transform.position.y, 1) == Math.Round(touchPositions[i].y, 1))
                        {
                            transform.parent.gameObject.SendMessage("Rotate", degreeSteps[i]);
                        }
                    }
                }
            }
        }

        protected virtual void OnBecameVisible()
        {
            StartCoroutine("DrawRect");
        }
        /// <summary>
        /// A zero-size rectangle fails every hit test in Update until DrawRect measures the item
        /// again.
        /// </summary>
        protected virtual void ResetRect()
        {
            rectButton = new Rect(0, 0, 0, 0);
        }
        /// <summary>
        /// Take SelectedScale 1.2 and RegularScale 0.8, with the item half the reference distance
        /// from the active slot. That gives 0.5 * 0.4 = 0.2, so the scale is 1.0. At or beyond the
        /// reference distance the scale is 0.8. Without distance-based sizing the scale is always
        /// RegularScale.
        /// </summary>
        protected virtual void ScaleMenuItem()
        {
            curDistOfTPosition = Vector2.Distance(touchPositions[activeTouchPosition], transform.position);
            if (isDistBaseSize)
            {
                scaleFactor = Mathf.Clamp01(curDistOfTPosition / distOfTPosition);
                scaleFactor *= Mathf.Abs(parentData.SelectedScale - parentData.RegularScale);
            }
            else
            {
                scaleFactor = parentData.SelectedScale - parentData.RegularScale;
            }
            transform.localScale = new Vector3(parentData.SelectedScale - scaleFactor, parentData.SelectedScale - scaleFactor, parentData.SelectedScale - scaleFactor);
        }
        void DrawRect()
        {
            StartCoroutine(DrawRect1());
        }
        protected virtual IEnumerator DrawRect1()
        {
            // While the parent is scaled down to 0.8 or less, nothing is redrawn and rectButton
            // keeps its last value.
            if (this.transform.parent.localScale.x <= .8)
            {
                yield break;
            }
            if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPosition].x, 1)
                && Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPosition].y, 1)
                && !_IxlaVelInput.IsTouchDown && !_IxlaVelInput.IsTouchUp)
            {
                this.transform.GetComponent<Renderer>().material.SetTexture("_MainTex", textureSelected);
                transform.localScale = new Vector3(parentData.SelectedScale, parentData.SelectedScale, parentData.SelectedScale);
                if (parentData.IsReplaceTitle)
                {
                    if (titleText == null)
                    {
                        titleText = GameObject.Find("UIBackGround/TitleLine/MenuText").GetComponent<TextMesh>();
                    }
                    titleText.text = OptionName.ToUpper();
                }
                if (isPlaySound)
                {
                    _SFXController.AudioPlaySFX(1);
                }
                yield return StartCoroutine(GameEngine.Wait(0f));
                isPlaySound = false;

            }
            else
            {
                this.transform.GetComponent<Renderer>().material.SetTexture("_MainTex", textureRegular);
                ScaleMenuItem();
                isPlaySound = true;
            }
            // The rectangle is measured after this yield, from the scale set above.
            yield return new WaitForSeconds(0);
            rectButton = GameEngine.GetBoundingRect(transform, camGUI);
            switch (ExecutaionType)
            {
                case MenuExecutation.PitPoint:
                case MenuExecutation.Both:
                    // This posts on every DrawRect call made while the item rests at the active
                    // position with no touch input, not only on the first one.
                    if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPosition].x, 1)
                        && Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPosition].y, 1)
                        && !_IxlaVelInput.IsTouchPressed && !_IxlaVelInput.IsTouchDown && !_IxlaVelInput.IsTouchUp && !isPlaySound)
                    {
                        if (IsSendData)
                        {
                            NotificationCentre.PostNotification(new Notification(this, Action, new NotificationData(OptionName, OptionName, MenuExecutation.PitPoint)));
                        }
                        else
                        {
                            NotificationCentre.PostNotification(new Notification(this, Action));
                        }
                    }
                    break;
            }
        }
        protected virtual void GetNewTouchPosition()
        {
            // Start also registers this object with NotificationCentre under this method's name,
            // so the parent's touch positions can be read again later.
            parentData = transform.parent.GetComponent<SuperRidesMenu>();
            touchPositions = parentData.TouchPositions;
        }
        public void SetInnerText()
        {
            // This needs a child TextMesh and at least two child MeshRenderers. MenuFont must be
            // set whenever InnerText is non-empty.
            if (InnerText != string.Empty)
            {
                this.GetComponentInChildren<TextMesh>().text = InnerText;
                this.GetComponentInChildren<TextMesh>().font = MenuFont;
                this.GetComponentsInChildren<MeshRenderer>()[1].material = MenuFont.material;
            }
        }
    }
}
