// Stand-in for UnityEngine.EventSystems: pointer event data, the pointer handler interfaces, and
// (stand-in extra) EventSystemStandIn, with which the host sends a pointer event to an object.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector2 screenPosition;
    }

    public class PointerEventData
    {
        public Vector2 position { get; set; }

        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public static class EventSystemStandIn
    {
        // Sends a pointer event ("down") at a screen
        // position to an object active in the scene. As in the engine, the event goes to the nearest
        // object, from the target up its parents, that has an active and enabled handler for it, and
        // to every such handler there. Returns that object, or null if none handled it. An exception in
        // a handler is logged.
        public static GameObject Send(GameObject target, string kind, Vector2 screenPos)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return null;
            }
            Type handlerType;
            Action<Component, PointerEventData> call;
            switch (kind)
            {
                case "down":
                    handlerType = typeof(IPointerDownHandler);
                    call = (c, e) => ((IPointerDownHandler)c).OnPointerDown(e);
                    break;
                default:
                    throw new ArgumentException("unknown pointer event kind: " + kind);
            }
            PointerEventData data = new PointerEventData
            {
                position = screenPos,
                pointerCurrentRaycast = new RaycastResult { gameObject = target, screenPosition = screenPos }
            };
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<Component> handlers = new List<Component>();
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    if (handlerType.IsInstanceOfType(c) && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    {
                        handlers.Add(c);
                    }
                }
                if (handlers.Count == 0)
                {
                    continue;
                }
                foreach (Component c in handlers)
                {
                    try
                    {
                        call(c, data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogExceptionStandIn(e);
                    }
                }
                return t.gameObject;
            }
            return null;
        }
    }
}
