/*
 * Opens the descendant ClosableWindow, then writes the text into the HelpText child.
 */
using UnityEngine;
using Assets.Scripts;
using UnityEngine.UI;

public class HelpWindowVM : MonoBehaviour
{
    public void ShowHelp(string text)
    {
        Utils.FindDeepComponent<ClosableWindow>(transform).Show();
        Utils.SetDeepChildText(gameObject, "HelpText", text);
    }
}
