// Stand-ins for Unity's modules the game calls (Events, UI, Video, Input System, EventSystems)
// and for the effect pack's demo component. Only the members the game and the host call.
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction _listeners;

        public void AddListener(UnityAction call) => _listeners += call;
        /// <summary>
        /// Only listeners added in code are called here, while Unity's UnityEvent also calls the
        /// ones set in the inspector.
        /// </summary>
        public void Invoke() => _listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> _listeners;

        public void AddListener(UnityAction<T0> call) => _listeners += call;
        public void Invoke(T0 arg0) => _listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public VideoClip(double length) => this.length = length;

        public double length { get; }
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Prepare does nothing in this stub, while Unity's VideoPlayer starts loading the clip.
        /// </summary>
        public void Prepare() { }
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.InputSystem
{
    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
    }

    public class Vector2Control
    {
        internal Vector2 value;

        public Vector2 ReadValue() => value;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}

public class CFX_Demo_Translate : MonoBehaviour { }
