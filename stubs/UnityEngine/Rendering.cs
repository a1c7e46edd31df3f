// Stand-in for Unity's Camera, Renderer, Material, Texture, TextMesh and Font (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's cameras, renderers, materials, textures and text meshes without drawing
    /// anything; cameras project points with a simple pinhole or orthographic model that both
    /// Physics.Raycast and the renderer visibility check use through Sees, and materials only store
    /// a colour, an offset and named textures.
    /// </summary>
    public enum TextAlignment { Left, Center, Right }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// <summary>Looks along its transform's forward (+z) and covers the whole Screen; screen y goes up from the bottom.</summary>
    public class Camera : Behaviour
    {
        float fixedAspect = -1f;

        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        /// <summary>Screen.width / Screen.height unless set.</summary>
        public float aspect
        {
            get { return fixedAspect > 0 ? fixedAspect : Screen.width / (float)Screen.height; }
            set { fixedAspect = value; }
        }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Array.Find(allCameras, c => c.tag == "MainCamera"); }
        }

        /// <summary>Enabled cameras on active objects.</summary>
        public static Camera[] allCameras
        {
            get
            {
                var found = new List<Camera>();
                foreach (GameObject go in Host.objects.ToArray())
                    if (go.Live)
                        foreach (Component c in go.components)
                            if (c is Camera && ((Camera)c).enabled && !c.destroyed) found.Add((Camera)c);
                return found.ToArray();
            }
        }

        // Half extents of the view at distance 1 (perspective) or of the view itself (orthographic).
        Vector2 HalfView
        {
            get
            {
                float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                return new Vector2(h * aspect, h);
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfView;
            float depth = orthographic ? 1f : p.z;
            return new Vector3((p.x / (depth * half.x) + 1) / 2 * Screen.width, (p.y / (depth * half.y) + 1) / 2 * Screen.height, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 half = HalfView;
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            Quaternion rot = transform.rotation;
            Vector3 dir = rot * new Vector3(nx * half.x, ny * half.y, 1);
            Ray ray = orthographic
                ? new Ray(transform.position + rot * new Vector3(nx * half.x, ny * half.y, nearClipPlane), rot * Vector3.forward)
                : new Ray(transform.position + dir * nearClipPlane, dir);
            ray.from = this;
            return ray;
        }

        /// <summary>True when position is on the screen and between the clip planes.</summary>
        internal bool Sees(Vector3 position)
        {
            Vector3 p = WorldToScreenPoint(position);
            return p.z >= nearClipPlane && p.z <= farClipPlane && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
        }
    }

    public class Renderer : Component
    {
        internal bool wasVisible;

        public bool enabled = true;
        public Material material;

        /// <summary>A unit cube on the transform: centre = position, size = lossyScale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Unlike Unity, which derives bounds from the mesh, the stub takes the transform's
                // lossyScale as the size, so rotation is ignored.
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        /// <summary>Calls OnBecameVisible on the scripts of an object whose renderer came into some camera's view.</summary>
        internal static void CheckVisibility()
        {
            Camera[] cameras = Camera.allCameras;
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.Live) continue;
                foreach (Component c in go.components.ToArray())
                {
                    var r = c as Renderer;
                    if (r == null) continue;
                    // Only the bounds centre is tested against each camera, not the whole box as
                    // in Unity, and leaving every view calls nothing, whereas Unity sends
                    // OnBecameInvisible.
                    bool visible = r.enabled && Array.Exists(cameras, cam => cam.Sees(r.bounds.center));
                    if (visible && !r.wasVisible)
                        foreach (Component k in go.components.ToArray())
                        {
                            var mb = k as MonoBehaviour;
                            if (mb != null && mb.awoken && !mb.destroyed) Host.CallLifecycle(mb, "OnBecameVisible");
                        }
                    r.wasVisible = visible;
                }
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material() { name = "Default-Material"; }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>True for PNG or JPEG data; the size is read from the image header.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only the width and height are read and no pixels are decoded, unlike Unity, which
            // loads the image into the texture.
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return true;
            }
            if (data[0] != 0xFF || data[1] != 0xD8) return false;
            for (int i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + BigEndian(data, i + 2, 2))
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC3)
                {
                    height = BigEndian(data, i + 5, 2);
                    width = BigEndian(data, i + 7, 2);
                    break;
                }
            return true;
        }

        static int BigEndian(byte[] data, int offset, int count)
        {
            int v = 0;
            for (int i = 0; i < count; i++) v = (v << 8) | data[offset + i];
            return v;
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Font font;
        public Color color = Color.white;
        public TextAlignment alignment;
        public TextAnchor anchor;
    }

    public class Font : Object
    {
        public Material material;
    }
}
