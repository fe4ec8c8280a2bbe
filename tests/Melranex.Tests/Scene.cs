using System.Reflection;
using Assets.Scripts.Guild;
using UnityEngine;
using UnityEngine.UI;

namespace Melranex.Tests
{
    /// <summary>
    /// Builds the small object trees the windows look their children up in, as the scene would
    /// hold them, and stands in for Unity calling Start and Update.
    /// </summary>
    internal static class Scene
    {
        public static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(parent.transform);
            return child;
        }

        public static T Child<T>(GameObject parent, string name) where T : Component, new()
        {
            return Child(parent, name).AddComponent<T>();
        }

        public static T Get<T>(GameObject parent, string name)
        {
            return Assets.Scripts.Utils.FindDeepChild(parent.transform, name).GetComponent<T>();
        }

        public static Text Text(GameObject parent, string name)
        {
            return Child<Text>(parent, name);
        }

        /// <summary>
        /// A window with its view model and a hidden panel; the window's children go on the panel.
        /// </summary>
        public static T Window<T>(string name, out GameObject panel) where T : Component, new()
        {
            var window = new GameObject(name);
            panel = Child(window, "WindowPanel");
            panel.SetActive(false);
            window.AddComponent<ClosableWindow>().WindowPanel = panel.transform;
            return window.AddComponent<T>();
        }

        public static ListController List(GameObject parent, string name, GameObject itemPrefab)
        {
            var list = Child<ListController>(parent, name);
            list.ContentPanel = Child(list.gameObject, "ListContent");
            list.ListItemPrefab = itemPrefab;
            return list;
        }

        /// <summary>
        /// An object taken out of the scene, as a prefab is, to be copied by Instantiate.
        /// </summary>
        public static GameObject Prefab<T>(string name, params string[] texts) where T : Component, new()
        {
            var prefab = new GameObject(name);
            prefab.AddComponent<T>();
            foreach (var text in texts)
            {
                Text(prefab, text);
            }
            Object.Destroy(prefab);
            return prefab;
        }

        public static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(target, null);
        }

        public static string TextOf(Component parent, string childName)
        {
            return Get<Text>(parent.gameObject, childName).text;
        }
    }
}
