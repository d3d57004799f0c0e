/*
 * Forwards every pointer click on its object to the UnityEvent wired in the inspector, without
 * passing on the click data.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace DigThroughHistory.Input
{
    public class MouseHandler : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] private UnityEvent _onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            _onClick.Invoke();
        }
    }
}
