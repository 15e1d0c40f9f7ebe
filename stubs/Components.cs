// Stand-in for Unity's components and services that the scripts use: camera, 2D physics picking,
// sprites, sound, application, resources and saved preferences, and the UI button and image. There is
// no renderer or audio: they keep their state for the host to show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Host.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>
        /// This stub ignores the camera's rotation and maps points as an unrotated orthographic
        /// camera would; Unity also handles rotated and perspective cameras.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * h * aspect, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2;
            return new Vector3(((p.x - c.x) / (h * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool Holds(Vector2 p) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool Holds(Vector2 p)
        {
            Vector3 c = transform.position, s = transform.lossyScale;
            return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Holds(Vector2 p)
        {
            Vector3 c = transform.position;
            return Math.Sqrt((p.x - c.x) * (p.x - c.x) + (p.y - c.y) * (p.y - c.y)) <= Math.Abs(radius * transform.lossyScale.x);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The enabled collider on an active object that holds the origin; the nearest (lowest z) where several do.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored here and only colliders holding the origin count, unlike
            // Unity, which casts along the direction.
            Collider2D best = null;
            foreach (GameObject g in Host.Live().Where(g => g.activeInHierarchy))
                foreach (Collider2D c in g.components.OfType<Collider2D>())
                    if (c.enabled && c.Holds(origin) && (best == null || c.transform.position.z < best.transform.position.z))
                        best = c;
            return new RaycastHit2D { collider = best };
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect;
        /// <summary>
        /// The texture and pivot are dropped, so this Sprite keeps only its rect, unlike Unity's,
        /// which keeps both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = "", rect = rect }; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>A sprite's rect at 100 pixels a unit, times the scale.</summary>
        public Bounds bounds
        {
            get
            {
                Sprite sprite = this is SpriteRenderer r ? r.sprite : null;
                Vector3 s = transform.lossyScale;
                float w = sprite == null ? 0 : sprite.rect.width / 100, h = sprite == null ? 0 : sprite.rect.height / 100;
                return new Bounds(transform.position, new Vector3(Math.Abs(w * s.x), Math.Abs(h * s.y), 0));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    /// <summary>No sound is made: a clip is a blank second long unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        bool _playing;
        float _end;

        public bool isPlaying { get { return _playing && (loop || Time.realtimeSinceStartup < _end); } }
        public void Play() { _playing = true; _end = Time.realtimeSinceStartup + 1; }
        public void Stop() { _playing = false; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>A TextAsset from the Resources folder beside the game's assembly.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nightwatch");

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.pendingLevel = name; }

        /// <summary>No renderer: writes a blank one-pixel PNG.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filename));
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
        }

        /// <summary>
        /// Prints the URL instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    /// <summary>Kept in a file in persistentDataPath, written on Save.</summary>
    public static class PlayerPrefs
    {
        static string _file;
        static Dictionary<string, string> _values;

        static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "prefs.txt");
                if (file != _file)
                {
                    _file = file;
                    _values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

        /// <summary>
        /// Only this call writes the file; Unity also writes preferences to disk when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Dictionary<string, string> values = Values;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(_file, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in _listeners.ToList()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
