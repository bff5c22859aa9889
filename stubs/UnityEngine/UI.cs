// Stand-in for Unity's UI and event system: Graphic, Image, Text, Selectable, Button, ScrollRect,
// EventSystem and its input modules, pointer events and handlers. Values are kept; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class PersistentCall { public Object target; public string method; public object argument; }

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        /// <summary>Calls the editor wires (a target and a method name), kept through Instantiate.</summary>
        public List<PersistentCall> persistent = new List<PersistentCall>();
        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            persistent.Add(new PersistentCall { target = target, method = method, argument = argument });
        }
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (var p in persistent.ToArray())
            {
                if (!p.target) continue;
                var args = p.argument == null ? new object[0] : new[] { p.argument };
                MethodInfo m = null;
                foreach (var mi in p.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (mi.Name == p.method && mi.GetParameters().Length == args.Length) { m = mi; break; }
                try { m.Invoke(p.target, args); } catch (TargetInvocationException ex) { Host.Report(ex.InnerException); }
            }
            foreach (var l in listeners.ToArray()) l();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public abstract class AbstractEventData { }
    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position, pressPosition, delta;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        /// <summary>
        /// Finds the first active EventSystem by search, unlike Unity, where current is the one
        /// most recently enabled.
        /// </summary>
        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }
        public GameObject currentSelectedGameObject { get; private set; }
        public BaseInputModule currentInputModule { get { return GetComponent<BaseInputModule>(); } }
        /// <summary>
        /// Only stores the object, unlike Unity, which also sends deselect and select events.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }

    public class BaseInputModule : UIBehaviour { }
    public class PointerInputModule : BaseInputModule { }
    public class StandaloneInputModule : PointerInputModule { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        /// <summary>
        /// Image inherits this empty body, unlike Unity's Image, which resizes its RectTransform to
        /// the sprite's size.
        /// </summary>
        public virtual void SetNativeSize() { }
    }
    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float _fillAmount = 1f;
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get { return (targetGraphic ?? GetComponent<Image>()) as Image; } }
        public virtual bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            // The event data is ignored, unlike Unity, which invokes onClick only for the left
            // button.
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        /// <summary>
        /// Plain fields: setting them does not move content, unlike Unity.
        /// </summary>
        public float verticalNormalizedPosition, horizontalNormalizedPosition;
    }
}
