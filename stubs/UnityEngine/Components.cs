// Stand-in for the Unity engine (UnityEngine): renderers, sound, animation, camera, lights,
// particles and 2D colliders. Nothing is drawn or heard; each keeps its state, sounds and animation
// states run their length in frame time, and overlapping 2D colliders send trigger messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingLayerID;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(Size, transform.lossyScale)); } }

        internal virtual Vector3 Size { get { return new Vector3(1, 1, 0); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        /// <summary>A blank sprite named after its object with frame index 0 until the code sets one.</summary>
        public Sprite sprite;

        internal override void Attached()
        {
            if (sprite == null) { sprite = (Sprite)Resources.Placeholder(typeof(Sprite), gameObject.name + "_0"); }
        }

        internal override Vector3 Size { get { return sprite == null ? base.Size : sprite.bounds.size; } }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }

    public class GUIElement : Behaviour { }

    public class GUILayer : Behaviour
    {
        public GUIElement HitTest(Vector3 screenPosition) { return null; }
    }

    public class ParticleSystem : Component
    {
        public float startSpeed = 5f;
        internal bool playing;

        public void Play() { playing = true; }

        public void Clear() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        float remaining;
        bool paused;

        /// <summary>True while a clip or a one-shot is sounding: a clip runs its length, a loop until stopped.</summary>
        public bool isPlaying { get { return !paused && (remaining > 0 || (loop && remaining < 0)); } }

        public void Play()
        {
            paused = false;
            remaining = clip == null ? 0 : loop ? -1 : clip.length;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (oneShot != null && remaining >= 0) { remaining = Math.Max(remaining, oneShot.length); }
        }

        public void Stop() { remaining = 0; paused = false; }

        public void Pause() { paused = true; }

        public void UnPause() { paused = false; }

        internal void Step(float seconds)
        {
            if (!paused && remaining > 0) { remaining = Math.Max(0, remaining - seconds); }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }

        public int fullPathHash { get { return Animator.Hash(state); } }
    }

    /// <summary>
    /// Keeps the state that Play sets. Animator controllers are asset data: the transitions out of the
    /// states the code waits on, each object's (or prefab's) default state and the clips' events come
    /// from Resources/animator_states.txt ("state|next state|seconds", "default|object name|state",
    /// "event|state|seconds|method", the method sent to the animator's object) and the frame rates of
    /// the clips that show sprite frames ("frames|state|frames per second|frame count": while such a
    /// state plays, the object's sprite is the clip's current frame, a blank sprite named state_frame).
    /// </summary>
    public class Animator : Behaviour
    {
        static Dictionary<string, (string next, float length)> transitions;
        static Dictionary<string, string> defaults;
        static List<(string state, float time, string method)> events;
        static Dictionary<string, (float rate, int count)> clipFrames;
        static readonly Dictionary<string, Sprite> frameSprites = new Dictionary<string, Sprite>();
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public float speed = 1f;
        string state = "";
        float elapsed;
        /// <summary>Clip events after this time in the state are still to come.</summary>
        float eventsFrom = -1;

        internal override void Attached()
        {
            LoadTable();
            string objectName = gameObject.name.Replace("(Clone)", "");
            if (state == "" && (defaults.TryGetValue(objectName, out string first) || defaults.TryGetValue(gameObject.prefab ?? "", out first)))
            {
                Play(first);
            }
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Hash(stateName);
            state = stateName;
            elapsed = 0;
            eventsFrom = -1;
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            if (names.TryGetValue(stateNameHash, out string stateName)) { Play(stateName, layer, normalizedTime); }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

        internal void Step(float seconds)
        {
            elapsed += seconds * speed;
            while (true)
            {
                string playing = state;
                foreach (var e in events.Where(e => e.state == playing && e.time > eventsFrom && e.time <= elapsed).ToList())
                {
                    gameObject.SendMessage(e.method, null, SendMessageOptions.DontRequireReceiver);
                }
                eventsFrom = elapsed;
                if (state != playing || !transitions.TryGetValue(state, out var t) || elapsed < t.length) { break; }
                elapsed -= t.length;
                eventsFrom = -1;
                state = t.next;
            }
            if (clipFrames.TryGetValue(state, out var clip) && gameObject.FindComponent(typeof(SpriteRenderer)) is SpriteRenderer renderer)
            {
                string frame = state + "_" + (int)(elapsed * clip.rate) % clip.count;
                if (!frameSprites.TryGetValue(frame, out Sprite sprite)) { frameSprites[frame] = sprite = (Sprite)Resources.Placeholder(typeof(Sprite), frame); }
                renderer.sprite = sprite;
            }
        }

        internal static int Hash(string stateName)
        {
            int hash = StringComparer.Ordinal.GetHashCode(stateName ?? "");
            names[hash] = stateName;
            return hash;
        }

        static void LoadTable()
        {
            if (transitions != null) { return; }
            transitions = new Dictionary<string, (string, float)>();
            defaults = new Dictionary<string, string>();
            events = new List<(string, float, string)>();
            clipFrames = new Dictionary<string, (float, int)>();
            string file = Path.Combine(Resources.root, "animator_states.txt");
            if (!File.Exists(file)) { return; }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('|');
                if (line.StartsWith("#") || parts.Length < 3) { continue; }
                if (parts[0] == "event") { events.Add((parts[1], float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture), parts[3])); }
                else if (parts[0] == "default") { defaults[parts[1]] = parts[2]; }
                else if (parts[0] == "frames") { clipFrames[parts[1]] = (float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture), int.Parse(parts[3])); }
                else { transitions[parts[0]] = (parts[1], float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture)); }
            }
        }
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;
        public float orthographicSize = 5f;
        public float aspect = 1.6f;

        /// <summary>The camera tagged MainCamera; the scene stand-in makes one, with its AudioSource, on first use.</summary>
        public static Camera main
        {
            get
            {
                if (mainCamera == null || !mainCamera.gameObject.activeInHierarchy)
                {
                    GameObject tagged = PlayerLoop.All().FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy);
                    if (tagged == null)
                    {
                        tagged = new GameObject("Main Camera") { tag = "MainCamera" };
                        tagged.transform.position = new Vector3(0, 0, -10);
                        tagged.AddComponent<AudioSource>();
                    }
                    mainCamera = tagged.GetComponent<Camera>();
                }
                return mainCamera;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                at.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, at.z + position.z);
        }

        /// <summary>The inverse of ScreenToWorldPoint, for the host that puts the mouse over an object.</summary>
        internal Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 at = transform.position;
            return new Vector3(((world.x - at.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((world.y - at.y) / (2 * orthographicSize) + 0.5f) * Screen.height, world.z - at.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        /// <summary>A collider fits its object's sprite, as when it is added in the editor.</summary>
        internal virtual Vector2 Size
        {
            get { return gameObject.FindComponent(typeof(SpriteRenderer)) is SpriteRenderer r && r.sprite != null ? (Vector2)r.sprite.bounds.size : new Vector2(1, 1); }
        }

        internal Bounds WorldBounds
        {
            get { return new Bounds(transform.position + (Vector3)offset, Vector3.Scale(Size, transform.lossyScale)); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        Vector2? boxSize;

        public Vector2 size { get { return boxSize ?? base.Size; } set { boxSize = value; } }

        internal override Vector2 Size { get { return size; } }
    }

    public class CircleCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics
    {
        public static void IgnoreLayerCollision(int layer1, int layer2) { }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        /// <summary>The scripts that take OnTriggerEnter2D, from their Awake on.</summary>
        internal static readonly List<MonoBehaviour> triggerScripts = new List<MonoBehaviour>();

        /// <summary>
        /// The physics step: a script's object whose enabled 2D collider starts to overlap another
        /// enabled one (by world bounds) gets OnTriggerEnter2D with the other collider, once until they
        /// part, and none once it is to be destroyed.
        /// </summary>
        internal static void SendTriggerEnters()
        {
            triggerScripts.RemoveAll(b => b.destroyed);
            List<GameObject> receivers = triggerScripts.Select(b => b.gameObject).Where(o => o.activeInHierarchy).Distinct().ToList();
            List<Collider2D> colliders = receivers.Count == 0 ? new List<Collider2D>() : PlayerLoop.Active<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D receiver in colliders.Where(c => receivers.Contains(c.gameObject)))
            {
                foreach (Collider2D other in colliders.Where(c => c.gameObject != receiver.gameObject && c.WorldBounds.Intersects(receiver.WorldBounds)))
                {
                    now.Add((receiver, other));
                    if (!touching.Contains((receiver, other)) && !PlayerLoop.pendingDestroy.Contains(receiver.gameObject)) { receiver.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver); }
                }
            }
            touching = now;
        }

        /// <summary>The enabled 2D colliders whose world bounds hold a point of the line.</summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
        {
            return PlayerLoop.Active<Collider2D>()
                .Where(c => c.enabled && (c.WorldBounds.Contains(start) || c.WorldBounds.Contains(end)))
                .Select(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }
}
