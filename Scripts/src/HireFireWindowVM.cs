/*
 * Serves the hire and fire actions for one room. Initialize stores the room, both commands and the
 * window to close, and caches the two buttons. Each frame after that, Update sets whether each
 * button can be pressed from its command's CanExecute. Hire and Fire run their command and then
 * hide the window. Since _room stays set after the window is hidden, Update keeps checking the
 * commands.
 */
using BusinessLogic;
using BusinessLogic.Commands;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class HireFireWindowVM : MonoBehaviour
{
    private Button _fireButton;
    private FireCommand _fireCommand;
    private Button _hireButton;
    private HireCommand _hireCommand;
    private ClosableWindow _parentWindow;
    private Room _room;

    public void Fire()
    {
        _fireCommand.Execute(_room);
        _parentWindow.Hide();
    }

    public void Hire()
    {
        _hireCommand.Execute(_room);
        _parentWindow.Hide();
    }

    public void Initialize(Room room, HireCommand hireCommand, FireCommand fireCommand, ClosableWindow parentWindow)
    {
        _room = room;
        _hireCommand = hireCommand;
        _fireCommand = fireCommand;
        _parentWindow = parentWindow;

        _hireButton = Utils.FindDeepChild(transform, "HireButton").GetComponent<Button>();
        _fireButton = Utils.FindDeepChild(transform, "FireButton").GetComponent<Button>();
    }

    private void Start()
    {}

    private void Update()
    {
        if (_room == null)
        {
            return;
        }

        _hireButton.interactable = _hireCommand.CanExecute(_room);
        _fireButton.interactable = _fireCommand.CanExecute(_room);
    }
}
