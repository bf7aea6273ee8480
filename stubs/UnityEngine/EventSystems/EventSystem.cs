// Stand-in for UnityEngine.EventSystems.EventSystem and its event data (Unity engine): selection, pointer-over flag, UI raycast.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped, unlike Unity, whose BaseEventData keeps it to
        /// reach the current input module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { eligibleForClick = false; pointerId = -1; }

        public int pointerId;
        public Vector2 position;
        public Vector2 delta;
        public InputButton button;
        public int clickCount;
        public bool eligibleForClick;
        public GameObject pointerEnter;
        public RaycastResult pointerCurrentRaycast;
        public RaycastResult pointerPressRaycast;
        public Camera pressEventCamera { get { return pointerPressRaycast.eventCamera; } }
        public Camera enterEventCamera { get { return pointerCurrentRaycast.eventCamera; } }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Camera eventCamera;
        public int index;
        public int depth;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        // What IsPointerOverGameObject answers: the start or a test sets it (nothing draws, so nothing can tell).
        public static bool pointerOverGameObject;

        // The first enabled EventSystem; when none is in the scene, one is made on first use (as a scene would hold it).
        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                    s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
            set { s_Current = value; }
        }

        public bool sendNavigationEvents = true;
        GameObject m_Selected;
        bool m_Selecting;

        void OnEnable() { if (s_Current == null) s_Current = this; }
        void OnDisable() { if (s_Current == this) s_Current = null; }

        public GameObject currentSelectedGameObject { get { return m_Selected != null ? m_Selected : null; } }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        // Selecting an InputField focuses it and leaving one ends its edit, as their select handlers do in Unity.
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // A call made while a selection is already under way returns silently here, while
            // Unity logs an error for it. Only InputField reacts, and no OnSelect or OnDeselect is
            // sent to other handlers, as Unity's ExecuteEvents would do.
            if (m_Selecting || selected == m_Selected)
                return;
            m_Selecting = true;
            try
            {
                GameObject old = m_Selected;
                m_Selected = selected;
                InputField field = old != null ? old.GetComponent<InputField>() : null;
                if (field != null)
                    field.DeactivateInputField();
                field = selected != null ? selected.GetComponent<InputField>() : null;
                if (field != null)
                    field.ActivateInputField();
            }
            finally { m_Selecting = false; }
        }

        public bool IsPointerOverGameObject() { return pointerOverGameObject; }

        // Hits every raycast-target Graphic whose rect holds the pointer, topmost (last drawn) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var hits = new List<KeyValuePair<Graphic, Camera>>();
            foreach (Graphic g in Object.FindObjectsOfType<Graphic>())
            {
                if (!g.raycastTarget || !g.IsActive() || !BlocksRaycasts(g.transform))
                    continue;
                Canvas canvas = g.canvas;
                Camera cam = canvas != null && canvas.renderMode != RenderMode.ScreenSpaceOverlay ? canvas.worldCamera : null;
                if (RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, cam))
                    hits.Add(new KeyValuePair<Graphic, Camera>(g, cam));
            }
            hits.Sort((a, b) => DrawOrder(b.Key).CompareTo(DrawOrder(a.Key)));
            for (int i = 0; i < hits.Count; i++)
            {
                // The depth here is just the reverse rank of the hit: three hits get depths 3, 2
                // and 1. Unity's GraphicRaycaster fills depth from the Graphic's canvas draw depth
                // instead.
                raycastResults.Add(new RaycastResult
                {
                    gameObject = hits[i].Key.gameObject,
                    eventCamera = hits[i].Value,
                    index = i,
                    depth = hits.Count - i,
                    worldPosition = hits[i].Key.transform.position,
                    screenPosition = eventData.position
                });
            }
        }

        static bool BlocksRaycasts(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.blocksRaycasts)
                    return false;
            }
            return true;
        }

        // Canvas sorting order first, then depth-first hierarchy order (a later sibling draws over an earlier one).
        static string DrawOrder(Graphic g)
        {
            Canvas canvas = g.canvas;
            string key = "";
            for (Transform t = g.transform; t != null; t = t.parent)
                key = t.GetSiblingIndex().ToString("D6") + "/" + key;
            int order = canvas != null ? canvas.sortingOrder : 0;
            return (order + 1000000).ToString("D8") + ":" + key;
        }
    }
}
