// Stand-in for Unity's Input, location service, touch keyboard, Physics raycast, colliders and immediate-mode GUI.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        LeftShift = 304, LeftControl = 306, LeftAlt = 308, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    /// <summary>Mouse button 0 and keys as the host drives them (Host.Tap, Host.PressKey).</summary>
    public static class Input
    {
        static bool down, held, up;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static readonly LocationService location = new LocationService();

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void SetMouse(bool isDown, bool isHeld, bool isUp) { down = isDown; held = isHeld; up = isUp; }

        internal static void BeginFrame()
        {
            keysDown.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void EndFrame() { keysDown.Clear(); }

        internal static void Clear()
        {
            SetMouse(false, false, false);
            keysDown.Clear();
            pendingKeys.Clear();
            mousePosition = Vector3.zero;
            location.isEnabledByUser = false;
            location.status = LocationServiceStatus.Stopped;
            location.lastData = new LocationInfo();
        }
    }

    public struct LocationInfo
    {
        public float latitude, longitude;
    }

    /// <summary>The host sets isEnabledByUser, status and lastData; Start and Stop change nothing.</summary>
    public class LocationService
    {
        public bool isEnabledByUser;
        public LocationServiceStatus status;
        public LocationInfo lastData;

        public void Start() { }
        public void Stop() { }
    }

    /// <summary>Open prints "[keyboard] Type" and returns a keyboard whose text, active and done the host drives
    /// (through TouchScreenKeyboard.Current); setting done to true also makes it inactive.</summary>
    public class TouchScreenKeyboard
    {
        bool isDone;

        public static TouchScreenKeyboard Current;

        public string text;
        public bool active;

        public bool done { get { return isDone; } set { isDone = value; if (value) active = false; } }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
        {
            Host.Show("keyboard", keyboardType + (secure ? " secure" : string.Empty));
            Current = new TouchScreenKeyboard { text = text ?? string.Empty, active = true };
            return Current;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>Hits Host.Pointer when it is set, active and its collider (a BoxCollider is added when it has
        /// none) is enabled, unless the ray comes from a camera that cannot see it (each camera shows its own part
        /// of the scene); the distance is not checked.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            GameObject target = Host.Pointer;
            if (target == null || !target.Live) return false;
            if (ray.from != null && !ray.from.Sees(target.transform.position)) return false;
            Collider collider = target.GetComponent<Collider>() ?? target.AddComponent<BoxCollider>();
            if (!collider.enabled) return false;
            hitInfo.collider = collider;
            return true;
        }
    }

    public static class GUI
    {
        internal static bool inOnGUI;

        /// <summary>True during OnGUI when Host.GuiClick is this text.</summary>
        public static bool Button(Rect position, string text) { return inOnGUI && Host.GuiClick == text; }

        public static void Label(Rect position, string text) { }
    }
}
