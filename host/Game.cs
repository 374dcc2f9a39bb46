// The Unity player's part: the frame loop, input and the screen as text, driven by typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Boot runs once before any Run; each Run line then acts on whatever scene is loaded, and call
    /// and Show both go through the same non-kept roots that Find walks.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Set after the first Boot, so a later Boot neither adds the scene hook nor registers the
        /// assets again; it only reloads init.
        /// </summary>
        static bool registered;

        /// <summary>Registers the assets once, then loads the first scene.</summary>
        public static void Boot()
        {
            if (!registered)
            {
                // Set before SwitchScene below, so the load of init is already logged.
                Player.OnSceneLoaded = name => UnityEngine.Debug.Log("[scene] " + name);
                Assets.Register();
                registered = true;
            }
            Player.SwitchScene("init");
        }

        /// <summary>Runs one command line; returns what `show` prints or what went wrong.</summary>
        public static string Run(string line)
        {
            line = line.Trim();
            // Blank lines and lines starting with # print nothing; the split drops repeated
            // spaces, so "call  A.B  3" gives call, A.B and 3.
            if (line.Length == 0 || line.StartsWith("#")) return "";
            string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Bad input, such as a missing argument or a number that does not parse, comes back as
            // an error line; an exception thrown inside a called method arrives as
            // TargetInvocationException and leaves Run.
            try
            {
                switch (p[0])
                {
                    case "wait":
                        Player.Seconds(float.Parse(p[1], CultureInfo.InvariantCulture));
                        return "";
                    case "mouse":
                        Input.mousePosition = new Vector3(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture), 0);
                        return "";
                    case "key":
                        // Case is ignored: "escape" gives KeyCode.Escape.
                        Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true));
                        return "";
                    case "call":
                        return Call(p[1], p.Skip(2).ToArray());
                    case "show":
                        return Show();
                }
                return "unknown command: " + p[0] + "\n";
            }
            catch (Exception e) when (!(e is TargetInvocationException))
            {
                return "error: " + e.Message + "\n";
            }
        }

        /// <summary>
        /// Only a MonoBehaviour in the global namespace, compiled into Game's own assembly, counts
        /// as a script.
        /// </summary>
        static bool IsScript(Component c)
        {
            return c is MonoBehaviour && c.GetType().Namespace == null && c.GetType().Assembly == typeof(Game).Assembly;
        }

        /// <summary>The active components of a script type in the loaded scene, in hierarchy order.</summary>
        public static List<Component> Find(string typeName)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject root in Player.Roots())
            {
                if (IsKept(root)) continue;
                // Inactive objects are skipped, and a Behaviour must also be enabled; other
                // components, such as Transform, match whenever their object is active. Matching
                // is by short type name, in root order and then depth first.
                foreach (Component c in root.GetComponentsInChildren<Component>())
                    if (c.GetType().Name == typeName && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled)) found.Add(c);
            }
            return found;
        }

        static bool IsKept(GameObject root)
        {
            // Roots with keep set are left out of Find and Show alike.
            return root.keep;
        }

        static string Call(string target, string[] args)
        {
            int dot = target.LastIndexOf('.');
            // "Panel[2].OnClick" gives type Panel, index 2 and method OnClick. With no brackets
            // the index is 0; with no dot, Substring(0, -1) throws and Run reports the error.
            string typePart = target.Substring(0, dot), method = target.Substring(dot + 1);
            int index = 0;
            int br = typePart.IndexOf('[');
            if (br >= 0)
            {
                index = int.Parse(typePart.Substring(br + 1, typePart.IndexOf(']') - br - 1));
                typePart = typePart.Substring(0, br);
            }
            List<Component> all = Find(typePart);
            // An index past the active matches is reported as text rather than thrown.
            if (index >= all.Count) return "no active " + typePart + "[" + index + "] on the screen\n";
            Component c = all[index];
            // Event-data parameters are not counted, since they are filled in below, so
            // OnDrag(PointerEventData, int) matches one argument. Among overloads with equal
            // counts, the first that GetMethods returns wins.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Count(q => !typeof(BaseEventData).IsAssignableFrom(q.ParameterType)) == args.Length);
            if (m == null) return "no method " + method + " with " + args.Length + " arguments on " + typePart + "\n";
            // A tap on the button bound to this method: nothing when it is not interactable, else
            // its pointer-down handlers and then all of its listeners.
            Selectable bound = Bound(c, method);
            // On this path the typed arguments are not passed on; only the control's own events
            // run.
            if (bound != null)
            {
                if (!bound.interactable) return "(" + bound.name + " is not interactable)\n";
                foreach (IPointerDownHandler h in bound.GetComponents<IPointerDownHandler>())
                    h.OnPointerDown(new PointerEventData { position = Input.mousePosition });
                if (bound is Button) ((Button)bound).onClick.Invoke();
                else ((Toggle)bound).onValueChanged.Invoke();
                return "";
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            // next counts only the typed arguments used so far: for (PointerEventData, int) with
            // args ["5"], values become a fresh event at the mouse position and then 5.
            for (int i = 0, next = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                if (typeof(BaseEventData).IsAssignableFrom(t)) values[i] = new PointerEventData { position = Input.mousePosition };
                else values[i] = Convert.ChangeType(args[next++], t, CultureInfo.InvariantCulture);
            }
            m.Invoke(c, values);
            return "";
        }

        static Selectable Bound(Component c, string method)
        {
            // Only active, enabled Buttons and Toggles are searched, Buttons first; a listener
            // matches by target object and method name alone, whatever the overload.
            foreach (Component s in Find("Button").Concat(Find("Toggle")))
            {
                UnityEvent e = s is Button ? ((Button)s).onClick : ((Toggle)s).onValueChanged;
                foreach (Action a in e.listeners)
                    if (ReferenceEquals(a.Target, c) && a.Method.Name == method) return (Selectable)s;
            }
            return null;
        }

        /// <summary>The screen: the scene's name, then the active objects with a script of src/ and every active Text.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("scene: ").Append(Player.SceneName).Append('\n');
            // When the current scene has a SceneBase, every direct child of its UIRoot is listed
            // by name, even with no script or text.
            SceneBase scene = ManagerScene.CurScene != null ? ManagerScene.CurScene.GetComponent<SceneBase>() : null;
            Transform uiRoot = scene != null ? scene.UIRoot : null;
            foreach (GameObject root in Player.Roots())
                if (!IsKept(root)) Show(root.transform, uiRoot, 1, sb);
            return sb.ToString();
        }

        static void Show(Transform t, Transform uiRoot, int depth, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            // An inactive object hides its whole subtree.
            if (!go.activeInHierarchy) return;
            PageView pages = t.parent != null ? t.parent.GetComponentInParent<PageView>() : null;
            // Under a PageView's content, only the child at CurPage is walked; with CurPage 1,
            // pages 0 and 2 are skipped along with their children.
            if (pages != null && pages.content == t.parent && t.GetSiblingIndex() != pages.CurPage) return;
            List<string> scripts = go.GetComponents<Component>().Where(IsScript).Select(x => x.GetType().Name).ToList();
            Text text = go.GetComponent<Text>();
            bool shown = scripts.Count > 0 || (text != null && text.enabled) || (uiRoot != null && t.parent == uiRoot);
            if (shown)
            {
                sb.Append(new string(' ', depth * 2)).Append(go.name);
                if (scripts.Count > 0) sb.Append(" [").Append(string.Join(", ", scripts)).Append(']');
                if (text != null && text.enabled) sb.Append(": \"").Append(text.text).Append('"');
                Selectable s = go.GetComponent<Selectable>();
                if (s != null && !s.interactable) sb.Append(" (off)");
                sb.Append('\n');
            }
            // Depth grows only under printed lines, so a printed object whose ancestors were all
            // skipped still gets depth 1, two spaces.
            foreach (Transform ch in t) Show(ch, uiRoot, shown ? depth + 1 : depth, sb);
        }
    }
}
