// Stand-in for the Unity engine (UnityEngine): the object model, the scene and the MonoBehaviour
// lifecycle, plain and without drawing. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            // A component made with new, not on an object, has no engine object either.
            bool aNull = (object)a == null || a.destroyed || a is Component { owner: null };
            bool bNull = (object)b == null || b.destroyed || b is Component { owner: null };
            if (aNull || bNull) { return aNull && bNull; }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (o != null) { PlayerLoop.pendingDestroy.Add(o); }
        }

        public static void DestroyImmediate(Object o)
        {
            if (o != null) { o.DestroyNow(); }
        }

        internal virtual void DestroyNow() { destroyed = true; }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) { throw new ArgumentException("The Object you want to instantiate is null."); }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = source.CloneTree(null, map);
            clone.name = source.name + "(Clone)";
            clone.prefab = source.prefab ?? source.name;
            if (position.HasValue) { clone.transform.position = position.Value; }
            if (rotation.HasValue) { clone.transform.rotation = rotation.Value; }
            foreach (Component c in map.Values.OfType<Component>().ToList()) { c.RemapReferences(map); }
            PlayerLoop.AddToScene(clone);
            clone.Activate();
            return original is GameObject ? clone : map[original];
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool template;
        /// <summary>The prefab an instantiated object was copied from.</summary>
        internal string prefab;
        bool active = true;
        public int layer;
        internal string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            this.template = template;
            AddComponentInternal(typeof(Transform));
            if (!template) { PlayerLoop.roots.Add(this); }
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && !template && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Finds an active scene object by name, or by a path "parent/child" as the engine does. The scene
        /// stand-in creates an object the scene does not hold, so each named scene object exists once; an
        /// inactive one of that name is returned.
        /// </summary>
        public static GameObject Find(string name)
        {
            int slash = name.LastIndexOf('/');
            if (slash > 0) { return Find(name.Substring(0, slash))?.transform.Find(name.Substring(slash + 1)).gameObject; }
            GameObject inactive = null;
            foreach (GameObject root in PlayerLoop.roots.ToList())
            {
                foreach (GameObject o in root.SelfAndDescendants())
                {
                    if (o.name != name || o.destroyed) { continue; }
                    if (o.activeInHierarchy) { return o; }
                    inactive = inactive ?? o;
                }
            }
            if (inactive != null || PlayerLoop.runtimeNames.Contains(Shape(name))) { return inactive; }
            var created = new GameObject(name);
            // A screen's scripts find their own texts and buttons: the stand-in puts what such a
            // script looks up on its canvas, so that the screen shows and hides as one. Numbered
            // ones share a group per number (a slot's WeaponOption_2, LeftWeaponButton_2 and
            // WeaponText_2), which the script may show and hide as one.
            Transform canvas = PlayerLoop.current?.transform;
            while (canvas?.parent != null) { canvas = canvas.parent; }
            if (canvas != null && canvas.gameObject.FindComponent(typeof(Canvas)) != null && !name.EndsWith("Canvas"))
            {
                string number = name.Substring(name.LastIndexOf('_') + 1);
                created.transform.SetParent(name.Contains('_') && int.TryParse(number, out _) ? canvas.Find("Group " + number) : canvas);
            }
            return created;
        }

        /// <summary>
        /// The objects that the game instantiates and names itself are not the scene's: a name the
        /// game has given, with its numbers, e.g. empty_1_5 → empty_#_#, is looked up as in the engine.
        /// </summary>
        public override string name
        {
            get { return base.name; }
            set
            {
                if (components.Count > 0 && !template && Shape(value).Contains('#')) { PlayerLoop.runtimeNames.Add(Shape(value)); }
                base.name = value;
            }
        }

        static string Shape(string name)
        {
            return string.Join("_", name.Split('_').Select(part => int.TryParse(part, out _) ? "#" : part));
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
            {
                foreach (GameObject o in child.gameObject.SelfAndDescendants()) { yield return o; }
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) { return; }
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) { Activate(); }
            else if (was && !activeInHierarchy) { PlayerLoop.Send(SelfAndDescendants().ToList(), "OnDisable"); }
        }

        internal void Activate()
        {
            foreach (GameObject o in SelfAndDescendants().ToList())
            {
                if (!o.activeInHierarchy) { continue; }
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) { b.Awaken(); }
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            Component c = AddComponentInternal(type);
            if (c is MonoBehaviour b)
            {
                b.FillInspectorFields();
                if (activeInHierarchy) { b.Awaken(); }
            }
            return c;
        }

        Component AddComponentInternal(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            c.Attached();
            return c;
        }

        /// <summary>Finds a component of the type; the scene stand-in adds one the object lacks.</summary>
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return FindComponent(type) ?? (destroyed ? null : AddComponent(PlayerLoop.ConcreteType(type)));
        }

        internal Component FindComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject o in SelfAndDescendants())
            {
                if (o.activeInHierarchy && o.FindComponent(typeof(T)) is Component c) { return (T)(object)c; }
            }
            return GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.FindComponent(typeof(T)) is Component c) { return (T)(object)c; }
            }
            return GetComponent<T>();
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = PlayerLoop.FindMethod(b.GetType(), methodName);
                if (m == null) { continue; }
                PlayerLoop.Call(b, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(name, true) { layer = layer, tag = tag, active = active };
            map[this] = clone;
            clone.components.Clear();
            foreach (Component c in components)
            {
                Component copy = c.CloneFor(clone);
                clone.components.Add(copy);
                map[c] = copy;
            }
            clone.template = false;
            clone.transform.parentTransform = parent;
            foreach (Transform child in transform.children)
            {
                clone.transform.children.Add(child.gameObject.CloneTree(clone.transform, map).transform);
            }
            return clone;
        }

        internal override void DestroyNow()
        {
            if (destroyed) { return; }
            foreach (GameObject o in SelfAndDescendants().ToList())
            {
                o.destroyed = true;
                foreach (Component c in o.components) { c.destroyed = true; }
            }
            transform.parent?.children.Remove(transform);
            PlayerLoop.roots.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner?.transform; } }

        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) { owner.name = value; } else { base.name = value; } } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        /// <summary>Called once the component is on its object.</summary>
        internal virtual void Attached() { }

        internal virtual Component CloneFor(GameObject clone)
        {
            var copy = (Component)MemberwiseClone();
            copy.owner = clone;
            copy.Attached();
            return copy;
        }

        /// <summary>Points the copy's references to objects of the copied tree at their copies, as Instantiate does.</summary>
        internal virtual void RemapReferences(Dictionary<Object, Object> map) { }

        internal override void DestroyNow()
        {
            destroyed = true;
            owner?.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) { return; }
                isEnabled = value;
                if (this is MonoBehaviour b && gameObject != null && gameObject.activeInHierarchy)
                {
                    if (value) { b.Awaken(); } else { PlayerLoop.Send(b, "OnDisable"); }
                }
            }
        }

        public bool isActiveAndEnabled { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal void Awaken()
        {
            if (!awoken)
            {
                awoken = true;
                if (PlayerLoop.FindMethod(GetType(), "OnTriggerEnter2D") != null) { Physics2D.triggerScripts.Add(this); }
                PlayerLoop.Send(this, "Awake");
            }
            if (enabled) { PlayerLoop.Send(this, "OnEnable"); }
        }

        internal override Component CloneFor(GameObject clone)
        {
            var copy = (MonoBehaviour)base.CloneFor(clone);
            copy.awoken = false;
            copy.started = false;
            return copy;
        }

        internal override void RemapReferences(Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in PlayerLoop.Fields(GetType()))
            {
                if (f.GetValue(this) is Object o && map.TryGetValue(o, out Object copy)) { f.SetValue(this, copy); }
            }
        }

        /// <summary>
        /// The inspector stand-in: public fields of engine-object types left null get a blank object, a
        /// component on a blank object, or a blank asset, named after the field; a prefab's are assets
        /// (templates) too, as it can only refer to assets.
        /// </summary>
        internal void FillInspectorFields()
        {
            // A screen's texts and buttons sit on its canvas, as what it looks up does (GameObject.Find).
            Transform canvas = transform;
            while (canvas.parent != null) { canvas = canvas.parent; }
            if (gameObject.template || canvas.gameObject.FindComponent(typeof(Canvas)) == null) { canvas = null; }
            foreach (FieldInfo f in PlayerLoop.Fields(GetType()))
            {
                if (!f.IsPublic || f.GetValue(this) != null) { continue; }
                if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                {
                    Type element = f.FieldType.GetElementType();
                    Array array = Array.CreateInstance(element, PlayerLoop.InspectorArrayLength);
                    for (int i = 0; i < array.Length; i++) { array.SetValue(PlayerLoop.Blank(element, f.Name + "_" + i, canvas, gameObject.template), i); }
                    f.SetValue(this, array);
                }
                else if (typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(this, PlayerLoop.Blank(f.FieldType, f.Name, canvas, gameObject.template));
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform == null ? value : Vector3.Unscale(value - parentTransform.position, parentTransform.lossyScale); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) { parentTransform.children.Remove(this); }
            else { PlayerLoop.roots.Remove(gameObject); }
            parentTransform = newParent;
            if (newParent != null) { newParent.children.Add(this); }
            else if (!gameObject.template) { PlayerLoop.roots.Add(gameObject); }
            position = world;
            if (!wasActive && gameObject.activeInHierarchy) { gameObject.Activate(); }
        }

        public void Translate(float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }

        /// <summary>A child by name; the scene stand-in creates a child the object does not hold.</summary>
        public Transform Find(string name)
        {
            foreach (Transform child in children)
            {
                if (child.name == name && !child.destroyed) { return child; }
            }
            var created = new GameObject(name, gameObject.template);
            created.transform.SetParent(this);
            created.transform.localPosition = Vector3.zero;
            return created.transform;
        }

        public Transform FindChild(string name) { return Find(name); }

        public Transform GetChild(int index)
        {
            while (children.Count <= index) { Find("Child" + children.Count); }
            return children[index];
        }

        public int childCount { get { return children.Count; } }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal override Component CloneFor(GameObject clone)
        {
            var t = (Transform)MemberwiseClone();
            t.owner = clone;
            t.children = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 30);
    }

    /// <summary>
    /// The engine player's loop and scene, for the host program (stubs/Player) and the tests: frames,
    /// end-of-frame destruction and level loading.
    /// </summary>
    internal static class PlayerLoop
    {
        internal const int InspectorArrayLength = 64;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        /// <summary>
        /// Shapes of the names the game gives objects it instantiates (see GameObject.name), known
        /// from the start as in the engine, where no lookup creates them: floor tiles, stairs, tunnel
        /// and hangar tiles (battleships.initializeShipLocations), room tiles and their slots
        /// (rooms.ChangeFloorSprites, ship_Selection.checkForValidRoom, alterTileSelection), walls
        /// (rooms.AddWalls), hangar bays, room icons and lights, and crew members (CompleteCrew).
        /// </summary>
        internal static readonly HashSet<string> runtimeNames = new HashSet<string>
        {
            "empty_#_#", "up_#_#", "down_#_#", "tunnel_#_#", "hangar_#_#", "#_#_#", "#_#_#_#", "leftWall_#_#_#", "rightWall_#_#_#",
            "bottomWall_#_#_#", "hangar_#", "invalid_#", "toplight_#", "flightCrew_#", "mechanic_#", "pilot_#"
        };
        internal static int? pendingLevel;
        /// <summary>Creates the scripts a scene starts with; set by the host.</summary>
        internal static Action<int> sceneLoaded;
        /// <summary>Wires a new toggle's value-changed event as the scene says; set by the host.</summary>
        internal static Action<UI.Toggle> toggleAdded;
        /// <summary>Receives an exception thrown by a script; the loop goes on, as the engine does.</summary>
        internal static Action<Exception> exceptionThrown = e => Console.Error.WriteLine(e);
        /// <summary>The script whose method runs now.</summary>
        internal static MonoBehaviour current;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void AddToScene(GameObject o)
        {
            if (o.transform.parent == null && !roots.Contains(o)) { roots.Add(o); }
        }

        internal static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(r => r.SelfAndDescendants());
        }

        internal static IEnumerable<T> Active<T>() where T : Component
        {
            return All().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>
        /// Runs one frame: Start, Update, LateUpdate and OnGUI (twice, as in the engine: for the player's
        /// input, then to repaint), then trigger messages, animation and sound time, destruction and a
        /// level load.
        /// </summary>
        internal static void RunFrame()
        {
            // Every script starts before the first Update; one added during the frame starts before its own.
            // The OnGUI passes go over the scripts that ran LateUpdate.
            IEnumerable<MonoBehaviour> behaviours = null;
            foreach (string message in new[] { null, "Update", "LateUpdate", "OnGUI", "OnGUI" })
            {
                if (message == "Update") { SendMouseEvents(); }
                if (message != "OnGUI") { behaviours = Active<MonoBehaviour>(); }
                foreach (MonoBehaviour b in behaviours)
                {
                    if (b.destroyed || !b.isActiveAndEnabled) { continue; }
                    if (!b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                    if (message != null) { Send(b, message); }
                }
                if (message == "OnGUI") { GUI.EndPass(); }
            }
            Physics2D.SendTriggerEnters();
            foreach (Animator a in Active<Animator>()) { a.Step(Time.deltaTime); }
            foreach (AudioSource s in Active<AudioSource>()) { s.Step(Time.deltaTime); }
            EndFrame();
        }

        /// <summary>
        /// The engine's mouse messages, before Update: the collider under the mouse (the nearest,
        /// then the deepest in the scene) gets OnMouseDown when the left button goes down, and
        /// OnMouseEnter/OnMouseOver/OnMouseExit as the mouse comes, stays and goes; the object that
        /// took OnMouseDown gets OnMouseDrag while the button is held and OnMouseUp on release.
        /// </summary>
        static void SendMouseEvents()
        {
            List<Collider2D> colliders = All().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            Vector3 at = colliders.Count == 0 ? Vector3.zero : Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject hit = colliders.Where(c => c.WorldBounds.Contains(at)).OrderByDescending(c => c.transform.position.z)
                .Select(c => c.gameObject).LastOrDefault();
            if (Input.mouseButtons[0])
            {
                mouseDownHit = hit;
                if (hit != null) { hit.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver); }
            }
            else if (mouseDownHit != null)
            {
                GameObject pressed = mouseDownHit;
                if (!Input.mouseHeld) { mouseDownHit = null; }
                pressed.SendMessage(Input.mouseHeld ? "OnMouseDrag" : "OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
            }
            if (hit != lastHit)
            {
                if (lastHit != null) { lastHit.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver); }
                if (hit != null) { hit.SendMessage("OnMouseEnter", null, SendMessageOptions.DontRequireReceiver); }
            }
            if (hit != null) { hit.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver); }
            lastHit = hit;
        }

        static GameObject mouseDownHit, lastHit;

        internal static void EndFrame()
        {
            foreach (Object o in pendingDestroy.ToList()) { o.DestroyNow(); }
            pendingDestroy.Clear();
            Input.EndFrame();
            if (pendingLevel.HasValue)
            {
                int level = pendingLevel.Value;
                pendingLevel = null;
                foreach (GameObject root in roots.ToList()) { root.DestroyNow(); }
                Application.loadedLevel = level;
                sceneLoaded?.Invoke(level);
            }
        }

        /// <summary>Clears the scene and the engine's per-run state (tests).</summary>
        internal static void Reset()
        {
            foreach (GameObject root in roots.ToList()) { root.DestroyNow(); }
            pendingDestroy.Clear();
            pendingLevel = null;
            Application.loadedLevel = 0;
            Input.EndFrame();
            Input.mouseHeld = false;
            Input.mousePosition = Vector3.zero;
            mouseDownHit = lastHit = null;
            GUI.EndPass();
        }

        internal static void Send(IEnumerable<GameObject> objects, string message)
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) { Send(b, message); }
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) { Call(b, m, null); }
        }

        internal static void Call(MonoBehaviour target, MethodInfo m, object[] args)
        {
            MonoBehaviour caller = current;
            current = target;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { exceptionThrown(e.InnerException); }
            finally { current = caller; }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) { return found; }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) { break; }
            }
            return methods[(type, name)] = found;
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) { yield return f; }
            }
        }

        /// <summary>The type added for a component type that cannot be added itself.</summary>
        internal static Type ConcreteType(Type type)
        {
            if (type == typeof(Renderer)) { return typeof(SpriteRenderer); }
            if (type == typeof(Collider2D)) { return typeof(BoxCollider2D); }
            if (type == typeof(Collider)) { return typeof(CapsuleCollider); }
            if (type == typeof(UI.Graphic)) { return typeof(UI.Image); }
            if (type == typeof(UI.Selectable)) { return typeof(UI.Button); }
            return type;
        }

        /// <summary>A blank object of an engine type, as the inspector stand-in gives it; a scene object goes on the canvas given, unless it is a canvas itself; a prefab's is a template.</summary>
        internal static Object Blank(Type type, string name, Transform canvas, bool template)
        {
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) { return Resources.Placeholder(type, name); }
            var blank = new GameObject(name, template);
            if (canvas != null && !name.EndsWith("Canvas")) { blank.transform.SetParent(canvas); }
            return type == typeof(GameObject) ? blank : blank.GetComponent(type);
        }
    }
}
