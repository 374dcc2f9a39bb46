// Stand-in for the Unity player loop: frames of 1/60 s, the lifecycle messages, coroutines, Instantiate's copy, Destroy, scene switches and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 60f;
        internal static bool TemplateMode;
        static int deferDepth;
        static List<GameObject> deferred = new List<GameObject>();
        static List<GameObject> roots = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<long> touching = new HashSet<long>();
        static Dictionary<Collider, Bounds> lastBounds = new Dictionary<Collider, Bounds>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static AsyncOperation pendingOp;
        public static string SceneName = "";
        public static Action<string> OnSceneLoaded;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Builds a prefab template: never alive and in no scene.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = TemplateMode;
            TemplateMode = true;
            try { return build(); }
            finally { TemplateMode = was; }
        }

        /// <summary>The live root objects, scene ones first, in hierarchy order.</summary>
        public static List<GameObject> Roots()
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject g in roots) if (!g.keep && !g.destroyed) l.Add(g);
            foreach (GameObject g in roots) if (g.keep && !g.destroyed) l.Add(g);
            return l;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject r in Roots())
                foreach (GameObject g in Walk(r.transform)) yield return g;
        }
        static IEnumerable<GameObject> Walk(Transform t)
        {
            yield return t.gameObject;
            foreach (Transform c in new List<Transform>(t.children))
                foreach (GameObject g in Walk(c)) yield return g;
        }

        internal static void Created(GameObject go)
        {
            if (go.template) return;
            roots.Add(go);
            if (deferDepth > 0) deferred.Add(go);
        }

        internal static void Reparented(GameObject go)
        {
            if (go.template) return;
            roots.Remove(go);
            if (go.transform.parentValue == null && !go.destroyed) roots.Add(go);
        }

        static bool Pending(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parentValue)
                if (deferred.Contains(t.gameObject)) return true;
            return false;
        }

        internal static void Awaken(GameObject go)
        {
            if (go.template || go.destroyed || !go.activeInHierarchy || (deferDepth > 0 && Pending(go))) return;
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.destroyed) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    if (b is MonoBehaviour) behaviours.Add((MonoBehaviour)b);
                    Call(b, "Awake");
                    if (b.destroyed || !go.activeInHierarchy) continue;
                }
                if (b.enabledValue && !b.isOn)
                {
                    b.isOn = true;
                    Call(b, "OnEnable");
                }
            }
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.activeSelf) Awaken(ch.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null) continue;
                if (b.isOn)
                {
                    b.isOn = false;
                    Call(b, "OnDisable");
                }
                if (b is MonoBehaviour) StopAll((MonoBehaviour)b);
            }
            foreach (Transform ch in go.transform.children.ToArray()) Deactivate(ch.gameObject);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            b.enabledValue = value;
            if (!b.awoken || b.go == null || !b.go.activeInHierarchy) return;
            if (value && !b.isOn) { b.isOn = true; Call(b, "OnEnable"); }
            else if (!value && b.isOn) { b.isOn = false; Call(b, "OnDisable"); }
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            string key = t.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
            {
                foreach (MethodInfo mi in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name) { m = mi; break; }
            }
            methods[key] = m;
            return m;
        }

        internal static void Call(Component c, string name, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
            object r;
            try { r = m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
            if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            // Only enabled behaviours on active objects receive the message here, whereas Unity
            // also sends collision messages to disabled MonoBehaviours.
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && ((Behaviour)c).isOn) Call(c, name, arg);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.root = routine;
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines) if (c.owner == owner && c.root == routine) c.stopped = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, owner)) c.stopped = true;
        }

        internal static IEnumerator Later(MonoBehaviour b, string method, float t)
        {
            yield return new WaitForSeconds(t);
            Call(b, method);
        }

        static void Step(Coroutine c)
        {
            c.resumeAt = -1f;
            c.waitUntil = null;
            c.endOfFrame = false;
            c.frame = Time.frameCount;
            while (!c.stopped)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.stopped = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                // WaitForFixedUpdate, like null or any other unhandled value, resumes on the next
                // frame because this loop has no fixed step, whereas Unity resumes it after
                // FixedUpdate.
                if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WaitForSecondsRealtime) { float until = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).seconds; c.waitUntil = () => Time.realtimeSinceStartup >= until - 1e-4f; }
                else if (y is WaitForEndOfFrame) c.endOfFrame = true;
                else if (y is Coroutine) { Coroutine o = (Coroutine)y; c.waitUntil = () => o.done || o.stopped; }
                else if (y is AsyncOperation) { AsyncOperation op = (AsyncOperation)y; c.waitUntil = () => op.isDone; }
                return;
            }
        }

        static bool OwnerAlive(Coroutine c)
        {
            return !c.owner.destroyed && c.owner.go != null && c.owner.go.activeInHierarchy;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.stopped || c.done) continue;
                if (!OwnerAlive(c)) { c.stopped = true; continue; }
                if (endOfFrame)
                {
                    if (c.endOfFrame) Step(c);
                    continue;
                }
                if (c.endOfFrame) continue;
                bool ready;
                if (c.resumeAt >= 0) ready = Time.time >= c.resumeAt - 1e-4f;
                else if (c.waitUntil != null) ready = c.waitUntil();
                else ready = c.frame < Time.frameCount;
                if (ready) Step(c);
            }
            coroutines.RemoveAll(x => x.stopped || x.done);
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object o, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(o, t > 0 ? Time.time + t : -1f));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                Kill(go);
                Transform p = go.transform.parentValue;
                if (p != null) p.children.Remove(go.transform);
                roots.Remove(go);
                return;
            }
            Component c = o as Component;
            if (c is Behaviour)
            {
                Behaviour b = (Behaviour)c;
                if (b.isOn) { b.isOn = false; Call(b, "OnDisable"); }
                if (b.awoken) Call(b, "OnDestroy");
                if (b is MonoBehaviour) StopAll((MonoBehaviour)b);
            }
            o.destroyed = true;
            if (c != null && c.go != null) c.go.components.Remove(c);
        }

        static void Kill(GameObject go)
        {
            foreach (Transform ch in go.transform.children.ToArray()) Kill(ch.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken) Call(b, "OnDestroy");
                if (b is MonoBehaviour) StopAll((MonoBehaviour)b);
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        // ---- scenes ----
        internal static void LoadScene(string name) { pendingScene = name; }
        internal static void LoadSceneAsync(string name, AsyncOperation op) { pendingScene = null; pendingOp = op; op.scene = name; }

        public static void SwitchScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("no scene " + name);
            foreach (GameObject r in roots.ToArray()) if (!r.keep) DestroyNow(r);
            SceneName = name;
            // Raised before build runs, so no object of the new scene exists yet, whereas Unity
            // raises sceneLoaded after the scene's Awake and OnEnable calls.
            if (OnSceneLoaded != null) OnSceneLoaded(name);
            deferDepth++;
            int first = deferred.Count;
            try { build(); }
            finally { deferDepth--; }
            List<GameObject> made = deferred.GetRange(first, deferred.Count - first);
            deferred.RemoveRange(first, deferred.Count - first);
            foreach (GameObject g in made) if (g.transform.parentValue == null) Awaken(g);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, bool deferAwake = false)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (src == null)
            {
                // A plain Object such as a ScriptableObject is copied field by field, so its
                // arrays, lists and referenced objects stay shared with the original, whereas
                // Unity's Instantiate makes a deserialized copy of serialized data.
                Object copy = original.CloneRaw();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            bool wasTemplate = TemplateMode;
            TemplateMode = false;
            int outer = deferDepth;
            deferDepth++;
            int first = deferred.Count;
            GameObject root;
            try
            {
                root = CopyTree(src, map);
                foreach (KeyValuePair<object, object> kv in map)
                    if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
                root.name = src.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, worldStays);
            }
            finally { deferDepth--; TemplateMode = wasTemplate; }
            if (outer == 0)
            {
                deferred.RemoveRange(first, deferred.Count - first);
                if (!deferAwake) Awaken(root);
            }
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            Transform st = src.transform, dt = go.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (st is RectTransform)
            {
                ((RectTransform)dt).anchoredPosition = ((RectTransform)st).anchoredPosition;
                ((RectTransform)dt).sizeDelta = ((RectTransform)st).sizeDelta;
            }
            map[st] = dt;
            for (int i = 1; i < src.components.Count; i++)
            {
                Component c = src.components[i];
                if (c.destroyed) continue;
                Component d = go.AddInternal(c.GetType());
                if (c is Behaviour) ((Behaviour)d).enabledValue = ((Behaviour)c).enabledValue;
                map[c] = d;
            }
            foreach (Transform ch in st.children)
            {
                GameObject cg = CopyTree(ch.gameObject, map);
                cg.transform.parentValue = dt;
                dt.children.Add(cg.transform);
                roots.Remove(cg);
            }
            return go;
        }

        static bool IsEngineType(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns.StartsWith("UnityEngine") || ns.StartsWith("DG.");
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!engine && (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsInterface || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)))) continue;
                    f.SetValue(dst, MapValue(f.GetValue(src), map));
                }
            }
        }

        static object MapValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            if (v is UI.UnityEvent)
            {
                UI.UnityEvent e = new UI.UnityEvent();
                foreach (Action a in ((UI.UnityEvent)v).listeners)
                    e.AddListener(a.Target != null && map.TryGetValue(a.Target, out m) ? (Action)Delegate.CreateDelegate(typeof(Action), m, a.Method) : a);
                return e;
            }
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(MapValue(a.GetValue(i), map), i);
                return a;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(MapValue(e, map));
                return l;
            }
            // Other values, including instances of serializable classes, are shared with the
            // source component, whereas Unity's Instantiate gives the clone its own copies of such
            // fields.
            return v;
        }

        // ---- the frame ----
        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Seconds(float s)
        {
            Frames(Mathf.CeilToInt(s / FrameTime - 1e-3f));
        }

        static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            if (pendingOp != null && pendingOp.allowSceneActivation)
            {
                AsyncOperation op = pendingOp;
                pendingOp = null;
                SwitchScene(op.scene);
                op.isDone = true;
                op.progress = 1f;
            }
            // FixedUpdate is never called here, whereas Unity calls it on its fixed timestep
            // before Update.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Live(b)) Call(b, "Update");
            RunCoroutines(false);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Live(b)) Call(b, "LateUpdate");
            Contacts();
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> kv in destroyQueue.ToArray())
            {
                if (kv.Value >= 0 && Time.time < kv.Value - 1e-4f) continue;
                destroyQueue.Remove(kv);
                DestroyNow(kv.Key);
            }
            behaviours.RemoveAll(b => b.destroyed);
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                SwitchScene(s);
            }
            Input.EndFrame();
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.isOn; }

        // ---- contacts ----
        static void Contacts()
        {
            // Contacts come from overlapping bounds, not from a physics step, and only
            // OnCollisionEnter is ever sent, whereas Unity also sends OnCollisionStay,
            // OnCollisionExit and the trigger messages.
            List<Collider> all = new List<Collider>();
            foreach (GameObject g in LiveObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components) if (c is Collider && !c.destroyed && ((Collider)c).enabled) all.Add((Collider)c);
            }
            Dictionary<Collider, Bounds> now = new Dictionary<Collider, Bounds>();
            foreach (Collider c in all) now[c] = c.bounds;
            HashSet<long> touchingNow = new HashSet<long>();
            foreach (Collider a in all)
            {
                Rigidbody ra = a.attachedRigidbody;
                if (ra == null) continue;
                Bounds sa = now[a];
                Bounds prev;
                if (lastBounds.TryGetValue(a, out prev)) sa.Encapsulate(prev);
                foreach (Collider b in all)
                {
                    if (b == a || b.attachedRigidbody == ra) continue;
                    if (!sa.Intersects(now[b])) continue;
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    long key = ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia;
                    if (touchingNow.Contains(key)) continue;
                    touchingNow.Add(key);
                    if (touching.Contains(key)) continue;
                    Bounds bb = now[b];
                    Vector3 point = (Vector3.Max(sa.min, bb.min) + Vector3.Min(sa.max, bb.max)) / 2f;
                    Enter(a, b, point);
                    Enter(b, a, point);
                }
            }
            touching = touchingNow;
            lastBounds = now;
        }

        static void Enter(Collider self, Collider other, Vector3 point)
        {
            if (self.destroyed || other.destroyed) return;
            Collision col = new Collision(other, point);
            Send(self.gameObject, "OnCollisionEnter", col);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject && !rb.destroyed) Send(rb.gameObject, "OnCollisionEnter", col);
        }

        // ---- a fresh start, for tests ----
        public static void Reset()
        {
            foreach (GameObject r in roots.ToArray()) DestroyNow(r);
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            deferred.Clear();
            deferDepth = 0;
            touching.Clear();
            lastBounds.Clear();
            pendingScene = null;
            pendingOp = null;
            SceneName = "";
            TemplateMode = false;
        }
    }
}
