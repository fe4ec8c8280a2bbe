/*
 * Builds a room's workplace window from the workplace-prices command and wires each row's button
 * to buy that workplace for the room through the buy command. Remove goes through the remove
 * command instead. Either action ends by hiding the window, and both rely on Initialize having
 * stored the room and the commands first.
 */
using Assets.Scripts.Guild;
using BusinessLogic;
using BusinessLogic.Commands;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    /// <summary>
    /// A room's workplace window: the workplaces with their prices, each row buying its own, and
    /// a button removing the room's workplace.
    /// </summary>
    public class WorkplaceVM : MonoBehaviour
    {
        private BuyWorkplaceCommand _buyWorkplaceCommand;
        private RemoveWorkplaceCommand _removeWorkplaceCommand;
        private Room _room;

        public void Initialize(Room room, BuyWorkplaceCommand buyWorkplaceCommand,
            GetWorkplacesPricesCommand getWorkplacesPricesCommand, RemoveWorkplaceCommand removeWorkplaceCommand)
        {
            _room = room;
            _buyWorkplaceCommand = buyWorkplaceCommand;
            _removeWorkplaceCommand = removeWorkplaceCommand;

            var workplacesList = Utils.FindDeepChild(transform, "WorkplacesList").GetComponent<ListController>();
            workplacesList.Clear();
            foreach (var workplace in getWorkplacesPricesCommand.Execute())
            {
                var row = workplacesList.AddItem();
                Utils.SetDeepChildText(row, "NameText", workplace.Name);
                Utils.SetDeepChildText(row, "PriceText", workplace.Price.ToString("F") + Names.Currency);
                // The name is read once here, so the button buys by the name the row showed when
                // it was built.
                var name = workplace.Name;
                Utils.FindDeepComponent<Button>(row.transform).onClick.AddListener(() => Buy(name));
            }
            workplacesList.UpdateLayout();
        }

        public void Remove()
        {
            _removeWorkplaceCommand.Execute(_room);
            Hide();
        }

        private void Buy(string name)
        {
            _buyWorkplaceCommand.Execute(name, _room);
            Hide();
        }

        private void Hide()
        {
            // Unity's GetComponentInChildren also checks this object itself, so the ClosableWindow
            // may sit here or on a descendant.
            GetComponentInChildren<ClosableWindow>().Hide();
        }
    }
}
