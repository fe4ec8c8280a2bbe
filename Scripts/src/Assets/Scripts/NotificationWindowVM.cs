/*
 * Fills a window's header and message texts from the two strings, then shows the window through
 * its ClosableWindow component.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class NotificationWindowVM : MonoBehaviour
    {
        public void Initialize(string name, string text)
        {
            Utils.SetDeepChildText(gameObject, "HeaderText", name);
            Utils.SetDeepChildText(gameObject, "MessageText", text);
            GetComponent<ClosableWindow>().Show();
        }
    }
}
