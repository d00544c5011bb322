// Stand-in for the Unity player loop: the host registers scene builders, steps fixed frames
// (life cycle, coroutines, invokes, 2D trigger physics, scene loads, end-of-frame destruction) and
// drives the pointer and keys as a player would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 0.02f;
        const float Step = 0.1f;

        internal sealed class Call
        {
            public readonly MonoBehaviour owner; public readonly string method; public float at; public readonly float rate;
            public Call(MonoBehaviour owner, string method, float at, float rate) { this.owner = owner; this.method = method; this.at = at; this.rate = rate; }
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<(BoxCollider2D, BoxCollider2D)> touching = new List<(BoxCollider2D, BoxCollider2D)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static string activeScene = "", loadNext;
        static int created, frame;
        static bool building;
        static GameObject pressed;
        static bool dragging;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        /// <summary>Clears the world: every object, scene, timer, time and input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) Kill(go);
            objects.Clear(); scenes.Clear(); doomed.Clear(); touching.Clear();
            coroutines.Clear(); invokes.Clear(); loading.Clear();
            activeScene = ""; loadNext = null; quit = false; pressed = null; dragging = false;
            Time.time = Time.realtime = Time.deltaTime = 0; Time.timeScale = 1;
            Input.mouseDown = false; Input.keysDown.Clear(); Input.mousePosition = Vector3.zero;
        }

        /// <summary>Registers a scene builder, or replaces the one of that name; the order of
        /// registration is the build order.</summary>
        public static void AddScene(string name, Action build)
        {
            int index = SceneIndex(name);
            if (index < 0) scenes.Add((name, build)); else scenes[index] = (name, build);
        }
        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static string SceneName(int index) => scenes[index].name;

        /// <summary>Keeps go out of the scene, as an asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.prefab = true;
            return go;
        }

        internal static int Register(GameObject go) { objects.Add(go); return created++; }

        internal static IEnumerable<GameObject> Scene()
        {
            for (int i = 0; i < objects.Count; i++)
                if (!objects[i].destroyed && !objects[i].prefab) yield return objects[i];
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes it.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !Root(go).kept) Kill(go);
            objects.RemoveAll(o => o.destroyed);
            activeScene = name;
            building = true;
            try { scenes[SceneIndex(name)].build(); }
            finally { building = false; }
            for (int i = 0; i < objects.Count; i++) WakeOne(objects[i]);
            Flush();
        }

        static GameObject Root(GameObject go)
        {
            Transform t = go.transform;
            while (t.parentTransform != null) t = t.parentTransform;
            return t.gameObject;
        }

        internal static void Wake(GameObject root)
        {
            if (building || root.prefab) return;
            foreach (Transform t in root.GetComponentsInChildren<Transform>()) WakeOne(t.gameObject);
        }

        static void WakeOne(GameObject go)
        {
            if (go.destroyed || go.prefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        internal static void Destroy(Object obj)
        {
            if (Object.Alive(obj)) doomed.Add(obj);
        }

        /// <summary>Carries out the frame's destroys; an exit handler may destroy more, which go too.</summary>
        static void Flush()
        {
            for (int i = 0; i < doomed.Count; i++)
            {
                Object o = doomed[i];
                if (o is GameObject go) { Leave(go); go.transform.parentTransform?.children.Remove(go.transform); Kill(go); }
                else if (o is Component c && c.owner != null) { c.destroyed = true; c.owner.components.Remove(c); }
            }
            doomed.Clear();
            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>Ends the contacts of the colliders on go and under it while it is still whole,
        /// as Unity's Physics2D.callbacksOnDisable does.</summary>
        static void Leave(GameObject go)
        {
            foreach (var (a, b) in touching.ToArray())
                if (Under(a, go) || Under(b, go))
                {
                    touching.Remove((a, b));
                    Tell(a, b, "OnTriggerExit2D");
                    Tell(b, a, "OnTriggerExit2D");
                }
        }

        static bool Under(Component c, GameObject go)
        {
            for (Transform t = c.transform; t != null; t = t.parentTransform)
                if (t.gameObject == go) return true;
            return false;
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        internal static void StopCoroutinesUnder(GameObject go)
        {
            foreach (Coroutine co in coroutines)
                if (Under(co.owner, go)) co.done = true;
        }

        internal static void Resume(Coroutine co)
        {
            co.frame = frame;
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                co.done = true;
                LogException(e);
                return;
            }
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && (candidate.GetParameters().Length == 0 || name.StartsWith("OnTrigger"))) { m = candidate; break; }
            return messages[(type, name)] = m;
        }

        static void Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Message(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (Exception e) { LogException(e); }
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { LogException(e); }
        }

        static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.prefab;

        /// <summary>Runs one fixed frame.</summary>
        public static void Frame()
        {
            frame++;
            Time.realtime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            if (Time.timeScale > 0) Physics();

            // Only Awake, Start, Update and the OnTrigger2D messages are ever sent by this loop;
            // FixedUpdate, LateUpdate, OnEnable, OnDisable and OnDestroy never run, unlike Unity.
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in Scene())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b) behaviours.Add(b);
            foreach (MonoBehaviour b in behaviours)
                if (Live(b) && b.awoken && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (Live(b) && b.started) Send(b, "Update");

            foreach (Call call in invokes.ToArray())
            {
                if (!call.owner) { invokes.Remove(call); continue; }
                if (call.at > Time.time + 1e-4f) continue;
                if (call.rate < 0) invokes.Remove(call); else call.at += call.rate;
                MethodInfo m = null;
                for (Type t = call.owner.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(call.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) Guard(() => m.Invoke(call.owner, null));
            }

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && (!co.owner || !co.owner.gameObject.activeInHierarchy)) co.done = true;
                if (!co.done && co.frame < frame && co.resumeAt <= Time.time + 1e-4f) Resume(co);
            }
            coroutines.RemoveAll(co => co.done);

            Flush();
            foreach (AsyncOperation op in loading.ToArray())
            {
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress < 0.9f) continue;
                loading.Remove(op);
                LoadScene(op.scene);
                op.progress = 1;
                op.isDone = true;
            }
            if (loadNext != null)
            {
                string name = loadNext;
                loadNext = null;
                LoadScene(name);
            }
            Input.mouseDown = false;
            Input.keysDown.Clear();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--) Frame();
        }

        static bool Receives(GameObject go)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour b && (Message(b.GetType(), "OnTriggerEnter2D") ?? Message(b.GetType(), "OnTriggerStay2D") ?? Message(b.GetType(), "OnTriggerExit2D")) != null)
                    return true;
            return false;
        }

        /// <summary>
        /// Only enabled BoxCollider2D components take part and only trigger messages are produced,
        /// with no Rigidbody2D required and no collision messages, unlike Unity, which needs a
        /// Rigidbody2D on one of the pair and also reports collisions.
        /// </summary>
        static void Physics()
        {
            var colliders = new List<BoxCollider2D>();
            var corners = new Dictionary<BoxCollider2D, Vector3[]>();
            foreach (GameObject go in Scene())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is BoxCollider2D box && box.enabled) { colliders.Add(box); corners[box] = box.Corners(); }
            var now = new List<(BoxCollider2D, BoxCollider2D)>();
            var seen = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D r in colliders)
            {
                if (!Receives(r.gameObject)) continue;
                foreach (BoxCollider2D c in colliders)
                {
                    if (c == r || !(r.isTrigger || c.isTrigger)) continue;
                    var key = r.gameObject.order <= c.gameObject.order ? (r, c) : (c, r);
                    if (!seen.Contains(key) && Overlap(corners[r], corners[c])) { seen.Add(key); now.Add(key); }
                }
            }
            var before = new HashSet<(BoxCollider2D, BoxCollider2D)>(touching);
            foreach (var (a, b) in now)
            {
                string message = before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Tell(a, b, message);
                Tell(b, a, message);
            }
            foreach (var (a, b) in touching)
                if (!seen.Contains((a, b)))
                {
                    Tell(a, b, "OnTriggerExit2D");
                    Tell(b, a, "OnTriggerExit2D");
                }
            touching = now;
        }

        static void Tell(BoxCollider2D to, BoxCollider2D other, string message)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Send(b, message, other);
        }

        static bool Overlap(Vector3[] a, Vector3[] b) => !Separated(a, b) && !Separated(b, a);

        static bool Separated(Vector3[] a, Vector3[] b)
        {
            for (int i = 0; i < 2; i++)
            {
                float ax = -(a[i + 1].y - a[i].y), ay = a[i + 1].x - a[i].x;
                float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
                foreach (Vector3 p in a) { float d = p.x * ax + p.y * ay; minA = Math.Min(minA, d); maxA = Math.Max(maxA, d); }
                foreach (Vector3 p in b) { float d = p.x * ax + p.y * ay; minB = Math.Min(minB, d); maxB = Math.Max(maxB, d); }
                if (maxA < minB || maxB < minA) return true;
            }
            return false;
        }

        // The pointer --------------------------------------------------------------------------

        static Vector3 Pointer => Camera.main ? Camera.main.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
        static void PointAt(Vector3 world)
        {
            Vector3 screen = Camera.main ? Camera.main.WorldToScreenPoint(world) : world;
            Input.mousePosition = new Vector3(screen.x, screen.y, 0);
        }

        static bool Contains(GameObject go, Vector3 p)
        {
            if (go.GetComponent<BoxCollider2D>() is BoxCollider2D box)
            {
                Vector3[] dot = { p, p, p, p };
                return Overlap(box.Corners(), dot);
            }
            Vector3 c = go.transform.position, s = go.transform.lossyScale;
            Vector2 size = go.transform is RectTransform r ? r.sizeDelta : new Vector2(1, 1);
            return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2;
        }

        /// <summary>The topmost object under the world point: UI graphics first, then 2D colliders.</summary>
        static GameObject HitTest(Vector3 p)
        {
            var live = new List<GameObject>();
            foreach (GameObject go in Scene()) if (go.activeInHierarchy) live.Add(go);
            for (int pass = 0; pass < 2; pass++)
                for (int i = live.Count - 1; i >= 0; i--)
                    if ((pass == 0 ? live[i].GetComponent<Graphic>() != null : live[i].GetComponent<BoxCollider2D>() != null) && Contains(live[i], p))
                        return live[i];
            return null;
        }

        static void Dispatch(GameObject target, EventTriggerType type)
        {
            bool press = type == EventTriggerType.PointerDown || type == EventTriggerType.PointerUp || type == EventTriggerType.PointerClick;
            for (Transform t = target ? target.transform : null; t != null; t = t.parentTransform)
            {
                var trigger = t.gameObject.GetComponent<EventTrigger>();
                var button = t.gameObject.GetComponent<Button>();
                if (!trigger && !(press && button)) continue;
                if (!t.gameObject.activeInHierarchy) return;
                if (trigger)
                    foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
                        if (entry.eventID == type) Guard(() => entry.callback.Invoke(new BaseEventData()));
                if (type == EventTriggerType.PointerClick && button && button.interactable && button.enabled)
                    Guard(button.onClick.Invoke);
                return;
            }
        }

        /// <summary>Presses the pointer on an object.</summary>
        public static void Press(GameObject target) => Press(target, target.transform.position);
        /// <summary>Presses the pointer at a world point, on whatever lies there.</summary>
        public static void Press(Vector3 world) => Press(HitTest(world), world);
        static void Press(GameObject target, Vector3 world)
        {
            PointAt(world);
            Input.mouseDown = true;
            pressed = target;
            dragging = false;
            Dispatch(target, EventTriggerType.PointerDown);
            Frame();
        }

        /// <summary>Moves the pointer to a world point in small steps, a frame each, dragging what is pressed.</summary>
        public static void MoveTo(Vector3 world)
        {
            Vector3 from = Pointer;
            int steps = Math.Max(1, (int)Math.Ceiling(Vector3.Distance(from, world) / Step));
            for (int i = 1; i <= steps && !quit; i++)
            {
                PointAt(from + (world - from) * ((float)i / steps));
                if (pressed)
                {
                    if (!dragging) { dragging = true; Dispatch(pressed, EventTriggerType.BeginDrag); }
                    Dispatch(pressed, EventTriggerType.Drag);
                }
                Frame();
            }
        }

        /// <summary>Releases the pointer where it is: PointerUp and EndDrag to the pressed object,
        /// and a click when it is released over that object.</summary>
        public static void Release()
        {
            GameObject target = pressed;
            pressed = null;
            if (target)
            {
                Dispatch(target, EventTriggerType.PointerUp);
                if (dragging) Dispatch(target, EventTriggerType.EndDrag);
                if (Contains(target, Pointer)) Dispatch(target, EventTriggerType.PointerClick);
            }
            dragging = false;
            Frame();
        }

        public static void Tap(GameObject target)
        {
            Press(target);
            Release();
        }

        public static void Key(KeyCode key)
        {
            Input.keysDown.Add(key);
            Frame();
        }
    }
}
