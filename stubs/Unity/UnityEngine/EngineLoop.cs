// Stand-in of the Unity engine's player loop: the driver that the example and the tests use to do the
// engine's part. It keeps the scene's objects, calls the MonoBehaviour messages by name, runs coroutines,
// Invoke and the frame clock, loads scenes from registered builders, and delivers input, mouse,
// collision and trigger messages as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<double, Object>> destroyLater = new List<KeyValuePair<double, Object>>();
        static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<string, int> sceneIndexes = new Dictionary<string, int>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static int building;
        static GameObject mouseHeld, mouseOver;

        public static float DeltaTime = 0.02f;
        public static long FrameCount { get; private set; }
        public static double Now { get; private set; }
        public static bool InFrame { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static readonly List<string> Logs = new List<string>();
        /// <summary>Hooks of the other stand-ins (tweens, animations) called once a frame after LateUpdate.</summary>
        public static event Action FrameEnded;
        public static int ActiveSceneIndex { get; internal set; } = -1;
        public static string ActiveSceneName { get; internal set; } = "";
        internal static int pendingScene = -1;

        /// <summary>Forgets every object, scene builder, input and log: a fresh engine for a test.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go.destroyed = true;
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyLater.Clear(); pendingAwake.Clear();
            builders.Clear(); sceneIndexes.Clear(); Logs.Clear();
            building = 0; mouseHeld = mouseOver = null; FrameCount = 0; Now = 0; InFrame = false;
            QuitRequested = false; ActiveSceneIndex = -1; ActiveSceneName = ""; pendingScene = -1;
            FrameEnded = null; Input.Reset(); Application.Reset(); Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            ResetHooks?.Invoke();
        }
        /// <summary>Other stand-ins clear their static state here.</summary>
        public static event Action ResetHooks;

        // ---- scenes ----
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            builders[buildIndex] = build;
            sceneIndexes[name] = buildIndex;
        }
        internal static int SceneIndex(string name) { return sceneIndexes.TryGetValue(name, out var i) ? i : -1; }
        internal static string SceneName(int index) { return sceneIndexes.FirstOrDefault(p => p.Value == index).Key ?? ""; }
        internal static int SceneCount { get { return builders.Count; } }

        /// <summary>Builds objects as a scene holds them: Awake and OnEnable run once all are made and set.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) FlushAwake();
        }

        internal static void LoadNow(int index)
        {
            if (!builders.TryGetValue(index, out var build)) throw new ArgumentException("Scene " + index + " is not registered");
            foreach (var go in objects.ToArray())
                if (!go.keepOnLoad && go.transform.parent == null) DestroyNow(go);
            ActiveSceneIndex = index;
            ActiveSceneName = SceneName(index);
            Build(build);
        }

        // ---- objects ----
        internal static void Register(GameObject go) { objects.Add(go); }
        public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

        internal static IEnumerable<GameObject> Descendants(GameObject go, bool self)
        {
            if (self) yield return go;
            foreach (var c in go.transform.children.ToArray())
                foreach (var d in Descendants(c.gameObject, true)) yield return d;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            if (typeof(RectTransform).IsAssignableFrom(type))
            {
                if (go.transform is RectTransform) return go.transform;
                var old = go.transform;
                var rt = new RectTransform { gameObject = go, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
                rt.parentTransform = old.parentTransform;
                if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
                foreach (var c in old.children) { c.parentTransform = rt; rt.children.Add(c); }
                go.components[go.components.IndexOf(old)] = rt;
                go.transform = rt;
                return rt;
            }
            var comp = (Component)Activator.CreateInstance(type, true);
            comp.gameObject = go;
            go.components.Add(comp);
            if (comp is Behaviour b)
            {
                if (building > 0 || !go.activeInHierarchy) pendingAwake.Add(b);
                else Awaken(b);
            }
            return comp;
        }

        static void Awaken(Behaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Send(b, "Awake", null);
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
        }

        static void FlushAwake()
        {
            while (true)
            {
                var ready = pendingAwake.Where(b => !b.destroyed && b.gameObject.activeInHierarchy).ToList();
                if (ready.Count == 0) break;
                foreach (var b in ready) pendingAwake.Remove(b);
                foreach (var b in ready) Awaken(b);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            var affected = Descendants(go, true).Where(g => g.activeInHierarchy == nowActive).ToList();
            if (nowActive)
            {
                if (building > 0) return;
                foreach (var g in affected)
                    foreach (var b in g.components.OfType<Behaviour>().ToArray())
                    {
                        if (!b.awoken) { pendingAwake.Remove(b); Awaken(b); }
                        else if (b.enabled) Send(b, "OnEnable", null);
                    }
            }
            else
            {
                foreach (var g in affected)
                    foreach (var b in g.components.OfType<Behaviour>().ToArray())
                    {
                        coroutines.RemoveAll(c => c.Owner == b);
                        if (b.awoken && b.enabled) Send(b, "OnDisable", null);
                    }
            }
        }

        internal static void DestroyLater(Object obj, float t) { destroyLater.Add(new KeyValuePair<double, Object>(Now + t, obj)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var g in Descendants(go, true).Reverse().ToList())
                {
                    foreach (var c in g.components.ToArray()) DestroyComponent(c, g.activeInHierarchy);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is Behaviour b)
            {
                coroutines.RemoveAll(r => r.Owner == b);
                invokes.RemoveAll(i => i.Owner == b);
                if (b.awoken && active && b.enabled) Send(b, "OnDisable", null);
                if (b.awoken) Send(b, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        // Instantiate: copies the object and its children with their components; fields that point into
        // the copied hierarchy are pointed at the copies, as the engine does.
        internal static Object Clone(Object original, Transform parent)
        {
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(srcGo, parent, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) Remap(pair.Value, map);
            });
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            // Only a copy made without a parent gets the (Clone) suffix, since the map is empty
            // only for the root; Unity adds it to the root copy whether or not a parent is given.
            var go = new GameObject(parent == null && map.Count == 0 ? src.name + "(Clone)" : src.name) { tag = src.tag, layer = src.layer };
            if (src.transform is RectTransform srt)
            {
                var rt = go.AddComponent<RectTransform>();
                rt.sizeDelta = srt.sizeDelta; rt.pivot = srt.pivot; rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax;
            }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null) go.transform.SetParent(parent, false);
            map[src] = go; map[src.transform] = go.transform;
            if (!src.activeSelf) go.SetActive(false);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone is shallow and runs no constructor or field initializer, so
                // lists and arrays are shared with the original and non-serialized fields keep
                // their values, unlike Unity's Instantiate, which copies serialized data into a
                // new instance.
                var nc = (Component)MemberwiseCopy(c);
                nc.gameObject = go;
                if (nc is Behaviour b) { b.awoken = false; if (nc is MonoBehaviour m) m.started = false; }
                go.components.Add(nc);
                if (nc is Behaviour nb) pendingAwake.Add(nb);
                map[c] = nc;
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object MemberwiseCopy(object o) { return memberwise.Invoke(o, null); }

        static void Remap(Object target, Dictionary<Object, Object> map)
        {
            // Only fields typed as an Object are pointed at the copies, so Object references held
            // in lists or arrays keep pointing into the original hierarchy, unlike Unity.
            for (var t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(target) is Object v && map.TryGetValue(v, out var nv))
                        f.SetValue(target, nv);
        }

        // ---- messages ----
        static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a message on one component by name, public or private, as the engine does.</summary>
        public static object Call(Component target, string name, object arg)
        {
            var m = FindMethod(target.GetType(), name, 1);
            object[] args = { arg };
            if (m == null || (arg == null && m.GetParameters()[0].ParameterType.IsValueType))
            {
                m = FindMethod(target.GetType(), name, 0);
                args = null;
            }
            if (m == null) return null;
            // An exception from a message is rethrown with its own stack trace and ends the frame
            // and the Step call, whereas Unity logs it and carries on with the other scripts.
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static void Send(Component target, string name, object arg)
        {
            var result = Call(target, name, arg);
            if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, name);
        }

        /// <summary>Sends a message to every behaviour of an object (disabled ones too when asked).</summary>
        public static void Send(GameObject go, string name, object arg, bool includeDisabled)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed && (includeDisabled || b.enabled)) Send(b, name, arg);
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            var c = new Coroutine(owner, routine, methodName);
            // An inactive owner gets back a Coroutine that is never queued or run, and nothing is
            // logged, whereas Unity logs an error that the coroutine could not be started because
            // the object is inactive.
            if (owner.gameObject.activeInHierarchy) { coroutines.Add(c); c.Resume(); }
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.Owner == owner && which(c)).ToList()) { c.Done = true; coroutines.Remove(c); }
        }

        class Invocation { public MonoBehaviour Owner; public string Name; public double At; public float Repeat; }
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            invokes.Add(new Invocation { Owner = owner, Name = name, At = Now + time, Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name) { invokes.RemoveAll(i => i.Owner == owner && (name == null || i.Name == name)); }
        internal static bool IsInvoking(MonoBehaviour owner, string name) { return invokes.Any(i => i.Owner == owner && (name == null || i.Name == name)); }

        // ---- the frame ----
        /// <summary>Runs the given number of frames.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }
        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds) { Step(Mathf.CeilToInt(seconds / DeltaTime - 0.0001f)); }
        /// <summary>Runs frames until the condition holds (or the frame limit is reached); true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames && !QuitRequested; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        static void Frame()
        {
            FlushAwake();
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadNow(s); }
            InFrame = true;
            FrameCount++;
            // The clock is a fixed step of DeltaTime times the frame count, so frame 50 at 0.02
            // gives 1.0, rather than Unity's measured and scaled frame time.
            Now = FrameCount * (double)DeltaTime;
            Input.BeginFrame();
            try
            {
                var behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (var b in behaviours)
                    if (Live(b) && !b.started) { b.started = true; Send(b, "Start", null); }
                // FixedUpdate runs exactly once a frame, after Start and before Update, whereas
                // Unity runs it zero or more times a frame on its own fixed timestep.
                foreach (var b in behaviours) if (Live(b)) Call(b, "FixedUpdate", null);
                RunInvokes();
                if (mouseHeld != null) Send(mouseHeld, "OnMouseDrag", null, false);
                if (mouseOver != null) Send(mouseOver, "OnMouseOver", null, false);
                foreach (var b in behaviours) if (Live(b)) Call(b, "Update", null);
                ResumeCoroutines(false);
                foreach (var b in behaviours) if (Live(b)) Call(b, "LateUpdate", null);
                FrameEnded?.Invoke();
                ResumeCoroutines(true);
                foreach (var d in destroyLater.Where(p => p.Key <= Now + 1e-6).ToList()) { destroyLater.Remove(d); Object.Destroy(d.Value); }
            }
            finally { InFrame = false; }
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.At <= Now + 1e-6).ToList())
            {
                if (i.Repeat > 0f) i.At += i.Repeat; else invokes.Remove(i);
                if (!i.Owner.destroyed) Call(i.Owner, i.Name, null);
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.Done || c.StartedFrame == FrameCount && !endOfFrame) continue;
                if (c.Ready(endOfFrame)) c.Resume();
            }
            coroutines.RemoveAll(c => c.Done);
        }

        // ---- input, mouse, physics messages ----
        /// <summary>The mouse is pressed on the object: OnMouseDown now, OnMouseDrag each frame until MouseUp.</summary>
        public static void MouseDown(GameObject go)
        {
            Input.SetMouseButton(0, true);
            if (!Pointable(go)) return;
            mouseHeld = go;
            Send(go, "OnMouseDown", null, false);
        }
        /// <summary>The mouse is released: OnMouseUp, and OnMouseUpAsButton when it is still over the object.</summary>
        public static void MouseUp()
        {
            Input.SetMouseButton(0, false);
            var go = mouseHeld;
            mouseHeld = null;
            if (go == null) return;
            Send(go, "OnMouseUp", null, false);
            if (mouseOver == go || mouseOver == null) Send(go, "OnMouseUpAsButton", null, false);
        }
        /// <summary>A full click on the object: down, one frame, up.</summary>
        public static void Click(GameObject go)
        {
            MouseDown(go);
            Step();
            MouseUp();
        }
        /// <summary>The pointer moves onto the object (null: off every object): OnMouseEnter/Exit, OnMouseOver each frame.</summary>
        public static void MouseOver(GameObject go)
        {
            if (mouseOver == go) return;
            if (mouseOver != null) Send(mouseOver, "OnMouseExit", null, false);
            mouseOver = Pointable(go) ? go : null;
            if (go != null) Send(go, "OnMouseEnter", null, false);
        }

        // The engine sends mouse messages only to objects whose collider is enabled.
        static bool Pointable(GameObject go)
        {
            var colliders = go == null ? new Collider[0] : go.GetComponents<Collider>();
            // An object with no collider counts as pointable here, while Unity sends mouse
            // messages only to objects that have a collider.
            return colliders.Length == 0 || colliders.Any(c => c.enabled);
        }

        /// <summary>Both objects receive OnCollisionEnter (or Stay/Exit), as the physics engine sends them.</summary>
        public static void Collide(GameObject a, GameObject b, string phase = "Enter")
        {
            // No collider or rigidbody is checked, so the two objects get the messages even where
            // Unity's physics would send none.
            Send(a, "OnCollision" + phase, new Collision(b), true);
            Send(b, "OnCollision" + phase, new Collision(a), true);
        }
        /// <summary>Both objects receive OnTriggerEnter (or Stay/Exit) with the other's collider.</summary>
        public static void Trigger(GameObject a, GameObject b, string phase = "Enter")
        {
            // A missing collider is passed to the message as null, whereas Unity sends trigger
            // messages only between colliders.
            Send(a, "OnTrigger" + phase, b.GetComponent<Collider>(), true);
            Send(b, "OnTrigger" + phase, a.GetComponent<Collider>(), true);
        }

        /// <summary>A UI drag of the item onto the target (null: onto nothing), as the event system sends it:
        /// OnBeginDrag and OnDrag to the item with the pointer at the target, OnDrop to the target, OnEndDrag.</summary>
        public static void DragUI(GameObject item, GameObject target)
        {
            var data = new EventSystems.PointerEventData(EventSystems.EventSystem.current) { pointerDrag = item };
            // Handlers on disabled or inactive components are called too, whereas the event system
            // skips those, and no drag threshold or raycast decides whether the drag starts.
            foreach (var h in item.GetComponents<EventSystems.IBeginDragHandler>()) h.OnBeginDrag(data);
            // The target's world position becomes the mouse position with no conversion to screen
            // coordinates; with no target, the mouse position is left as it was.
            if (target != null) Input.mousePosition = target.transform.position;
            foreach (var h in item.GetComponents<EventSystems.IDragHandler>()) h.OnDrag(data);
            if (target != null) foreach (var h in target.GetComponents<EventSystems.IDropHandler>()) h.OnDrop(data);
            foreach (var h in item.GetComponents<EventSystems.IEndDragHandler>()) h.OnEndDrag(data);
        }
    }
}
