// Stand-in for Unity's UI, EventSystems and Events (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events); the host delivers taps, drags and pointer down/up (see Host.cs).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        // The Image on the button's object.
        public Image image { get { return GetComponent<Image>(); } }

        /// <summary>
        /// Checks only interactable, unlike Unity's Button, which also ignores clicks while the
        /// button is disabled or inactive.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable)
                onClick.Invoke();
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public float decelerationRate = 0.135f;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 delta;
    }

    // Reduced to the two events the host fires (Host.PointerDown, Host.PointerUp).
    public class EventTrigger : MonoBehaviour
    {
        public UnityEvent onPointerDown = new UnityEvent();
        public UnityEvent onPointerUp = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> m_calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_calls.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in m_calls.ToArray())
                Host.Guard(() => call());
        }
    }
}
