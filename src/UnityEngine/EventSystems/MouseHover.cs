/*
 * Logs Hovering whenever the event system reports the pointer entering this object.
 */
using UnityEngine.EventSystems;
using UnityEngine;
namespace UnityEngine.EventSystems {
    public class MouseHover : MonoBehaviour, IPointerEnterHandler {
        public void OnPointerEnter(PointerEventData eventData) {
            Debug.Log("Hovering");
        }
    }
}
