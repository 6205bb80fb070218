// Stand-in for the Unity engine's UI, event system and scene namespaces: plain holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() => listeners.ToList().ForEach(listener => listener());
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public ColorBlock colors;

        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public struct ColorBlock
    {
        public float colorMultiplier;
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field here: Unity's Slider clamps value and raises onValueChanged.
        /// </summary>
        public float value;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
