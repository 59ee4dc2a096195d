// Stand-in for Unity's built-in components and services that the game calls: the orthographic
// Camera, Physics.Raycast against collider boxes, touch Input, Animator and AudioSource (they
// remember what they would show or play: no renderer, no sound device), PlayerPrefs and Resources.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        public static Camera main
        {
            get { return Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2 * orthographicSize;
            float width = height * pixelWidth / pixelHeight;
            return transform.position + new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
        }

        /// <summary>
        /// The ray from the camera's plane through that pixel, along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ViewportToWorldPoint(new Vector3(pos.x / pixelWidth, pos.y / pixelHeight, 0)), Vector3.forward);
        }
    }

    /// <summary>
    /// A box of size around its object's position.
    /// </summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled collider of an active object that the ray (along +z) crosses within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider box in Engine.Active<Collider>().Where(c => c.enabled))
            {
                Vector3 centre = box.transform.position;
                Vector3 half = box.size * 0.5f;
                // Only the ray's origin is used and every ray is taken to run along +z, whereas
                // Unity's Raycast follows the ray's direction.
                float distance = System.Math.Max(0f, centre.z - half.z - ray.origin.z);
                if (System.Math.Abs(ray.origin.x - centre.x) <= half.x && System.Math.Abs(ray.origin.y - centre.y) <= half.y
                    && centre.z + half.z >= ray.origin.z && distance <= hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = box, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static bool multiTouchEnabled;
        public static int touchCount { get { return Engine.touches.Count; } }
        /// <summary>
        /// Always zero here, unlike Unity, which reports the pointer's current position.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static Touch GetTouch(int index)
        {
            return Engine.touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Always false, so mouse clicks never register; Unity reports a press of that button
            // in the frame it happens.
            return false;
        }
    }

    public class Animator : Behaviour
    {
        public string state = "";

        public void Play(string stateName)
        {
            // Only records the name; Unity's Animator.Play also starts playing that state.
            state = stateName;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float spatialBlend;
        public bool isPlaying;

        public void Play()
        {
            // Only sets the flag; Unity's AudioSource.Play starts playback of the clip.
            isPlaying = true;
        }
    }

    public class ParticleSystem : Component
    {
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
    }

    /// <summary>
    /// Saves kept in PlayerPrefs.txt in the working directory, one "key kind value" line each.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> saved;

        static Dictionary<string, object> Saved
        {
            get { return saved ??= File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], Parse) : new Dictionary<string, object>(); }
        }

        static object Parse(string[] line)
        {
            return line[1] == "int" ? (object)int.Parse(line[2], CultureInfo.InvariantCulture) : float.Parse(line[2], CultureInfo.InvariantCulture);
        }

        internal static void Forget()
        {
            saved = null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Saved.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Saved.TryGetValue(key, out object value) && value is float number ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Saved[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Saved[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Saved.Remove(key);
        }

        public static void DeleteAll()
        {
            Saved.Clear();
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, Saved.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + string.Format(CultureInfo.InvariantCulture, "{0}", p.Value)));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// The host registers a prefab under its path; it leaves the scene.
        /// </summary>
        public static void Add(string path, GameObject prefab)
        {
            Engine.objects.Remove(prefab);
            prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }
}
