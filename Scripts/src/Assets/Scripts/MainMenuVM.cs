/*
 * Escape toggles the menu panel. Starting a new game reloads the active scene, which rebuilds
 * every object in it, GameManager included.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class MainMenuVM : MonoBehaviour {

        public GameObject MainMenuPanel;

	    public void Exit()
	    {
            Application.Quit();
	    }

	    public void StartNewGame()
	    {
	        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	    }

	    // Update is called once per frame
        void Update () {

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                MainMenuPanel.SetActive(!MainMenuPanel.activeSelf);
            }
	    }
    }
}
