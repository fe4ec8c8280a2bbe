// A stand-in for the Unity engine's UI, events, event system and scenes, with only the members that
// Scripts calls. Nothing is drawn or laid out, and the pointer is over nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            _listeners.ToList().ForEach(call => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    /// <summary>
    /// A copy gets no listeners of its own: those added at run time stay with the original.
    /// </summary>
    public class Button : Selectable
    {
        public UnityEvent onClick { get; private set; } = new UnityEvent();

        internal override Component Clone()
        {
            var copy = (Button)base.Clone();
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();

        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _activeScene;

        public static Scene GetActiveScene()
        {
            return _activeScene;
        }

        /// <summary>
        /// Unloads every object of the scene; there are no scene files to load new ones from.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Transform.Roots.Clear();
            _activeScene = new Scene { name = sceneName };
        }
    }
}
