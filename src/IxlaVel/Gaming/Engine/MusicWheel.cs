using UnityEngine;

namespace IxlaVel.Gaming.Engine {
    /// <summary>
    /// MusicWheel Tracker class
    /// </summary>
    [System.Serializable]
    public class MusicWheel
    {

        //private fields
        private int boundAngle = 30;
        private int maxSet;
        private Vector2 center = Vector2.zero;
        private Vector2 touchTopDirection = Vector2.zero;
        Material material;
        Vector2 textureOffsetValue = Vector2.zero;
        Rect rect;
        Camera rectCam;
        Transform offsetSlider;
        GameObject sliderRing;

        float touchAngle, clampedAngle, clampedValueSet, offsetValue;
        Vector2 centerTouch;
        float rotationValue;
        float parentAngleOffset;
        RotaionDirection rotationmode;


        float newAngleOffset;
        float lastAngle;

        //Constructor
        /// <summary>
        /// Constructor Class
        /// </summary>
        /// <param name="parentAngle">the parent angle</param>
        /// <param name="offsetRing">the GameObject reference</param>
        /// <param name="slider">the GameObject reference</param>
        /// <param name="maxOffsetValue">maximum parts (markings) Ring is devided</param>
        /// <param name="boundAngle">bounding angle (half of it)</param>
        /// <param name="touchRect">touch area of the wheel</param>
        public MusicWheel(float parentAngle, GameObject offsetRing, GameObject slider, int maxOffsetValue, int boundAngle, Rect touchRect)
        {
            this.maxSet = maxOffsetValue;
            this.offsetSlider = offsetRing.transform;
            this.rect = touchRect;
            this.boundAngle = boundAngle;
            this.parentAngleOffset = parentAngle;
            this.sliderRing = slider;
            CalculateRectTopDirection();

            material = offsetSlider.GetComponent<Renderer>().material;           
            textureOffsetValue = Vector2.zero;
            // With boundAngle 90 and maxSet 30, clampedAngle is 270 and clampedValueSet is 22.5,
            // the texture offset at full value. Angles past clampedAngle all map to 1.
            clampedAngle = 360 - this.boundAngle;
            clampedValueSet = clampedAngle * maxSet / 360.0f;
            
        }

        //Properties

        /// <summary>
        /// Angle reference of the Ring
        /// </summary>
        public float RotationValue
        {
            get
            {
                return rotationValue;
            }
            set { rotationValue = value; }
        }

        public RotaionDirection RotationMode
        {
            get { return rotationmode; }
            set { rotationmode = value; }
        }

        /// <summary>
        /// the Touch area
        /// </summary>
        public Rect TouchArea
        {
            get
            {
                return rect;
            }
            set
            {
                rect = value;
                // The centre and reference direction depend on the rect, so they are recomputed on
                // every assignment.
                CalculateRectTopDirection();
            }
        }


        //Methods

        void CalculateRectTopDirection()
        {
            // touchTopDirection runs from the rect centre to the midpoint of the edge at rect.y.
            // Touch angles are measured from it.
            center = new Vector2(rect.x + rect.width/2, rect.y + rect.height/2);
            touchTopDirection.y = rect.y;
            touchTopDirection.x = center.x;
            touchTopDirection -= center;
        }

        /// <summary>
        /// Method for Setting offset
        /// </summary>
        /// <param name="touchPos">the Vector2 of touch point</param>
        /// <returns>the value within 0-1</returns>
        public float SetOffset(Vector2 touchPos)
        {           

            centerTouch = touchPos - center;
            // Vector2.Angle is unsigned (0-180), so touches left of centre are mirrored into
            // 180-360 to get a full sweep.
            touchAngle = Vector2.Angle(touchTopDirection, centerTouch);
                        
            if (centerTouch.x < 0)
            {
                touchAngle = 360 - touchAngle;
            }

            // Removes the wheel's own z rotation, then wraps negative angles back into 0-360.
            touchAngle -= parentAngleOffset;

            if (touchAngle < 0)
            {
                touchAngle = 360 + touchAngle;
            }
                       
            lastAngle = rotationValue / clampedAngle;
            newAngleOffset = touchAngle - lastAngle;

            sliderRing.transform.eulerAngles = new Vector3(0, 0, newAngleOffset);

           

            // With clampedAngle 270, a touch at 135 degrees gives 0.5. Anything past 270 clamps to
            // 1.
            rotationValue = Mathf.Clamp01(touchAngle / clampedAngle);

            

            setRingBar();

            return rotationValue;
        }

        /// <summary>
        /// Overloaded Method for Setting offset
        /// </summary>
        /// <param name="rotation01">the value bwtween 0-1</param>
        /// <returns>the value within 0-1</returns>
        public float SetOffset(float rotation01)
        {
           rotationValue = Mathf.Clamp01(rotation01);
            
            setRingBar();
            return rotationValue;
        }

        /// <summary>
        /// the method for setting the Bar
        /// </summary>
        void setRingBar()
        {
            offsetValue = rotationValue * clampedValueSet;
            // The slider direction changes only when the offset moves. An equal offset keeps the
            // previous mode.
            if (textureOffsetValue.x > offsetValue)
            {
                sliderRing.GetComponent<TextZero>().RotationMode = RotaionDirection.Reverse;
            }
            else if (textureOffsetValue.x < offsetValue)
            {
                sliderRing.GetComponent<TextZero>().RotationMode = RotaionDirection.Forward;
            }
            textureOffsetValue.x = offsetValue;
           material.mainTextureOffset = textureOffsetValue;
        }
    }//Class MusicWheel ends here
    
}
