// Stand-in for Unity's UI (UnityEngine.UI) and EventSystems: Text, Image, Button, Toggle and pointer events as plain state.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public float fillAmount = 1f;
        public Type type;
        /// <summary>
        /// Only sets a flag here, unlike Unity, which resizes the RectTransform to the sprite's
        /// size.
        /// </summary>
        public void SetNativeSize() { nativeSize = true; }
        public bool nativeSize;
    }

    public class RawImage : Graphic { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    /// <summary>The inspector's persistent listeners of a button or toggle.</summary>
    public class UnityEvent
    {
        public List<Action> listeners = new List<Action>();
        public void AddListener(Action a) { listeners.Add(a); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        /// <summary>
        /// A plain field here, so setting it fires no onValueChanged, unlike Unity's Toggle.isOn.
        /// </summary>
        public bool isOn;
        public UnityEvent onValueChanged = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
