using System;
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Guild;
using UnityEngine.UI;

/// <summary>
/// Контроллер для окна, позволяющего скрывать себя и заполнять часть элементов в потомках.
/// </summary>
public class ClosableWindow : MonoBehaviour {

    public Transform WindowPanel;

    public EventHandler Closed;
    public EventHandler Shown;

    /// <summary>
    /// Скрывает окно.
    /// </summary>
	public void Hide () {
        // Early return keeps Closed from firing for a window that is already hidden, since
        // listeners resume game time on it.
        if (!WindowPanel.gameObject.activeSelf)
	    {
	        return;
	    }

        WindowPanel.gameObject.SetActive(false);
        
        if (Closed != null)
        {
            Closed(this, null);
        }
	}

    /// <summary>
    /// Показывает окно.
    /// </summary>
    public void Show()
    {
        if (WindowPanel.gameObject.activeSelf)
        {
            return;
        }
        
        WindowPanel.gameObject.SetActive(true);

        // Lists are rebuilt after activation because layout cannot be computed while the panel is
        // inactive.
        var listControllers = Utils.FindDeepComponents<ListController>(transform);
        listControllers.ForEach((lc) => lc.UpdateLayout());

        // Raised to the top so the newly shown window draws over any other open window.
        Utils.WindowOnTop(WindowPanel);

        // Shown fires only on a real hidden-to-visible change, matching Hide.
        if (Shown != null)
        {
            Shown(this, null);
        }
    }
}
