using UnityEngine;

/// <summary>
/// Music Wheel component
/// </summary>
public class MusicWheelRotation : IxlaVel.Gaming.Engine._MusicWheelRotation
{
}

namespace IxlaVel.Gaming.Engine 
{
    /// <summary>
    /// Abstract Class for creating a Sound or Music Wheel
    /// </summary>
    public abstract class _MusicWheelRotation :MonoBehaviour
    {
        //fields -private       

        MusicWheel trackerWheel;
        Rect rectTouchArea;
        Camera camGUI;
        Vector2 center;
        Vector2 centerTopDir;

        GameObject ringOffset, sliderRing, textObject;

        //Fileds -public

        /// <summary>
        /// for specifying if you want to hae the value to displayed in the text
        /// </summary>
        public bool IsDisplayValue;

        /// <summary>
        /// for storing or setting the Value for the Ring
        /// </summary>
        public float Value;

        /// <summary>
        /// the string to be displayed as a common as for Volume Wheel VOLUME will be stored
        /// </summary>
        public string DisplayText = string.Empty;

        /// <summary>
        /// the maximum bound degres
        /// </summary>
        public int BoundDegres = 90;


        /// <summary>
        /// the maximum parts the Ring is divided
        /// </summary>
        public int MaxParts = 30;

        TextMesh text;
        string objectName;
        RotaionDirection rotationDirection;
        TextZero sliderRingData;

 
        void Awake()
        {
            // Children are found by path under this object's name, so they must be named
            // RingOffset, SliderRing and Text. A duplicate object name can resolve to another
            // wheel's children.
            objectName = gameObject.name;
            ringOffset = GameObject.Find(objectName + "/RingOffset");
            sliderRing = GameObject.Find(objectName + "/SliderRing");
            textObject = GameObject.Find(objectName + "/Text");
        }
        
        // Use this for initialization
        void Start()
        {
            // Requires an object tagged GUICamera. The touch rect is computed in that camera's
            // view.
            camGUI = GameObject.FindWithTag("GUICamera").GetComponent<Camera>();
            rectTouchArea = GameEngine.GetBoundingRect(sliderRing.transform, camGUI);

            trackerWheel = new MusicWheel(transform.eulerAngles.z, ringOffset, sliderRing, MaxParts, BoundDegres, rectTouchArea);
            

            text = textObject.GetComponent<TextMesh>();

            // Value is on a 0-100 scale while the wheel works in 0-1, so it is divided here and
            // later multiplied back and rounded to a whole number.
            trackerWheel.SetOffset(Value / 100.0f);
        }

        // Update is called once per frame
        void Update()
        {
            // The rect is recomputed every frame so that it follows any movement of the slider
            // ring.
            rectTouchArea = GameEngine.GetBoundingRect(sliderRing.transform, camGUI);
            if (rectTouchArea.Contains(_IxlaVelInput.TouchPressed))
            {
                trackerWheel.TouchArea = rectTouchArea;
                Value = Mathf.RoundToInt(trackerWheel.SetOffset(_IxlaVelInput.TouchPressed) * 100);
            }

            if (IsDisplayValue)
            {
                text.text = DisplayText + "\n" + Value;
            }
            else
            {
                text.text = DisplayText;
            }
        }

        /// <summary>
        /// Method for setting the value
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(float value)
        {
            Value = Mathf.RoundToInt(trackerWheel.SetOffset(value / 100.0f) * 100);
        }
    }
}
