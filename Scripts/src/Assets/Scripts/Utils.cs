using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    /// <summary>
    /// Lookups by child name in a window's hierarchy; inactive children are searched too, since
    /// windows fill their hidden panels before showing them.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Depth first; null when no descendant has that name.
        /// </summary>
        public static Transform FindDeepChild(Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                var result = child.name == name ? child : FindDeepChild(child, name);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public static T FindDeepComponent<T>(Transform parent)
        {
            return FindDeepComponents<T>(parent).FirstOrDefault();
        }

        /// <summary>
        /// The components on the parent itself come first.
        /// </summary>
        public static List<T> FindDeepComponents<T>(Transform parent)
        {
            var result = parent.GetComponents<T>().ToList();
            foreach (Transform child in parent)
            {
                result.AddRange(FindDeepComponents<T>(child));
            }
            return result;
        }

        public static Image GetImage(Transform parent, string childName)
        {
            return FindDeepChild(parent, childName).GetComponent<Image>();
        }

        public static SpriteRenderer GetSpriteRenderer(Transform parent, string childName)
        {
            return FindDeepChild(parent, childName).GetComponent<SpriteRenderer>();
        }

        public static void SetActive(Transform parent, string childName, bool value)
        {
            FindDeepChild(parent, childName).gameObject.SetActive(value);
        }

        public static void SetDeepChildText(GameObject parent, string childName, string text)
        {
            FindDeepChild(parent.transform, childName).GetComponent<Text>().text = text;
        }

        /// <summary>
        /// The last sibling is drawn last, over the others.
        /// </summary>
        public static void WindowOnTop(Transform window)
        {
            window.SetAsLastSibling();
        }
    }
}
