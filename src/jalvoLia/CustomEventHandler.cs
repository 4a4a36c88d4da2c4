/*
 * Relays Unity EventSystem pointer events on this object to public delegates, so other code can
 * react to clicks, presses, drags and hover without its own component. Each handler calls its
 * delegate with the event data when one is set and does nothing otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace jalvoLia
{
    public class CustomEventHandler : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        /// <summary>
        /// These are public delegate fields: assigning with = replaces earlier handlers, while +=
        /// adds another one to the same event.
        /// </summary>
        public Action<PointerEventData> ActionDrag;
        public Action<PointerEventData> ActionPointerClick;
        public Action<PointerEventData> ActionPointerDown;
        public Action<PointerEventData> ActionPointerUp;
        public Action<PointerEventData> ActionPointerEnter;
        public Action<PointerEventData> ActionPointerExit;

        /// <summary>
        /// The delegate receives the EventSystem's own PointerEventData object; it is a reference,
        /// not a copy.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (ActionDrag != null)
            {
                ActionDrag(eventData);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (ActionPointerClick != null)
            {
                ActionPointerClick(eventData);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (ActionPointerDown != null)
            {
                ActionPointerDown(eventData);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (ActionPointerEnter != null)
            {
                ActionPointerEnter(eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (ActionPointerExit != null)
            {
                ActionPointerExit(eventData);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (ActionPointerUp != null)
            {
                ActionPointerUp(eventData);
            }
        }
    }
}
