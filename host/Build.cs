// The editor's part: helpers that write scenes and prefabs as code, filling fields as the inspector would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Build
    {
        /// <summary>A new object under parent (a UI object when the parent is one).</summary>
        public static GameObject Go(string name, Transform parent = null, params Type[] components)
        {
            bool rect = parent is RectTransform;
            GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>A UI object: it has a RectTransform.</summary>
        public static GameObject UI(string name, Transform parent = null, params Type[] components)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

        public static Text Label(Transform parent, string name, string text)
        {
            Text t = UI(name, parent, typeof(Text)).GetComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A button bound to a method of a script, as the inspector binds it.</summary>
        public static Button Button(Transform parent, string name, Action onClick)
        {
            GameObject go = UI(name, parent, typeof(Image), typeof(Button), typeof(ButtonSound));
            Button b = go.GetComponent<Button>();
            b.onClick.AddListener(onClick);
            return b;
        }

        /// <summary>Binds a button that exists (a field filled by Fill) to a method.</summary>
        public static Button Bind(Component c, Action onClick)
        {
            Button b = c.GetComponent<Button>() ?? c.gameObject.AddComponent<Button>();
            if (c.GetComponent<ButtonSound>() == null) c.gameObject.AddComponent<ButtonSound>();
            b.onClick.AddListener(onClick);
            return b;
        }

        /// <summary>Registers a prefab template under a Resources path.</summary>
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            GameObject go = Player.Prefab(build);
            Resources.Register(path, go);
            return go;
        }

        static bool IsScriptType(Type t)
        {
            return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Namespace == null && t.Assembly == typeof(Build).Assembly;
        }

        /// <summary>
        /// Gives every unassigned public Component or GameObject field of the scripts under root a
        /// child object named after the field; a field of a script type that an enclosing object
        /// carries takes that one. Arrays keep their length.
        /// </summary>
        public static void Fill(GameObject root)
        {
            foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
                if (IsScriptType(mb.GetType())) FillScript(mb);
        }

        static void FillScript(MonoBehaviour mb)
        {
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray)
                    {
                        Type et = ft.GetElementType();
                        Array a = (Array)f.GetValue(mb);
                        if (a == null || !Fillable(et)) continue;
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) == null || (a.GetValue(i) is UnityEngine.Object && (UnityEngine.Object)a.GetValue(i) == null)) a.SetValue(Make(mb, f.Name + i, et), i);
                        continue;
                    }
                    if (!Fillable(ft)) continue;
                    UnityEngine.Object v = f.GetValue(mb) as UnityEngine.Object;
                    if (v != null) continue;
                    f.SetValue(mb, Make(mb, f.Name, ft));
                }
            }
        }

        static bool Fillable(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }

        static object Make(MonoBehaviour owner, string name, Type t)
        {
            if (IsScriptType(t))
            {
                Component enclosing = owner.GetComponentInParent(t);
                if (enclosing != null) return enclosing;
            }
            bool ui = owner.transform is RectTransform;
            GameObject go = ui || t == typeof(RectTransform) || typeof(Graphic).IsAssignableFrom(t) || typeof(Selectable).IsAssignableFrom(t)
                ? UI(name, owner.transform) : Go(name, owner.transform);
            if (t == typeof(GameObject)) return go;
            if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
            Component c = go.AddComponent(t);
            if (IsScriptType(t)) FillScript((MonoBehaviour)c);
            return c;
        }
    }
}
