// Stand-in for the Unity engine: physics, camera, sound, animation, settings and UI components,
// done plainly: what a device or the renderer would do is kept as a value or printed. Not the
// real engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>A box from the object's position, center and size, along the world's axes.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The transform's scale and rotation are left out here, while Unity sizes and turns the
        /// box with them.
        /// </summary>
        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;

        internal bool Overlaps(BoxCollider other) =>
            min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y && min.z < other.max.z && other.min.z < max.z;

        internal bool Contains(Vector3 p) => min.x < p.x && p.x < max.x && min.y < p.y && p.y < max.y && min.z < p.z && p.z < max.z;

        /// <summary>Distance along the ray to where it enters the box, or null where it misses.</summary>
        internal float? Enter(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.MaxValue;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return null;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : null;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        /// <summary>
        /// With no collider this throws in this stub, where Unity gives null; Unity also gives an
        /// attached rigidbody's transform before the collider's.
        /// </summary>
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray meets, leaving out those it starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            direction = direction / ((System.Numerics.Vector3)direction).Length();
            var nearest = Engine.colliders
                .Where(c => c.gameObject.activeInHierarchy && !c.Contains(origin))
                .Select(c => (collider: c, distance: c.Enter(origin, direction)))
                .Where(h => h.distance != null)
                .OrderBy(h => h.distance)
                .FirstOrDefault();
            hit = new RaycastHit { collider = nearest.collider, point = origin + direction * (nearest.distance ?? 0) };
            return nearest.collider != null;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake = true;

        /// <summary>Prints the clip's name, unless the listener is muted.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // volumeScale is ignored in this stub, where Unity scales the clip's loudness by it.
            if (AudioListener.volume > 0)
                Console.WriteLine("sound: " + clip?.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class GUITexture : Behaviour { }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class HideInInspector : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : Behaviour { }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>The camera's bloom effect: only enabled or not.</summary>
    public class BloomOptimized : UnityEngine.Behaviour { }
}
