using BusinessLogic;
using BusinessLogic.Commands;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    /// <summary>
    /// Chooses the size of the first house, or how many floors to add to it, and builds them.
    /// </summary>
    public class SelectHouseWindowVM : MonoBehaviour
    {
        private BuildHouseCommand _buildHouseCommand;
        private SpinBox _floorsSpinBox;
        private House _house;
        private Button _okButton;
        private ReBuildHouseCommand _reBuildHouseCommand;
        private SpinBox _widthSpinBox;

        /// <summary>
        /// The first house: nothing else opens this window, so it cannot be closed without building.
        /// </summary>
        public void Initialize(BuildHouseCommand buildHouseCommand)
        {
            _buildHouseCommand = buildHouseCommand;
            _house = null;
            InitializeControls(false);
        }

        /// <summary>
        /// Adding floors: the width stays the house's, and the floors spin box counts the new ones.
        /// </summary>
        public void InitializeRebuild(ReBuildHouseCommand reBuildHouseCommand, House house)
        {
            _reBuildHouseCommand = reBuildHouseCommand;
            _house = house;
            InitializeControls(true);
        }

        public void OkClick()
        {
            // The rooms are drawn from the first floor the house did not have before.
            var firstNewFloor = _house == null ? 0 : _house.Height;
            var house = _house == null
                ? _buildHouseCommand.Execute(_widthSpinBox.Value, _floorsSpinBox.Value)
                : _reBuildHouseCommand.Execute(_floorsSpinBox.Value);
            if (house == null)
            {
                return;
            }

            FindObjectOfType<HouseBuilder>().BuildFloors(house, firstNewFloor);
            GetComponent<ClosableWindow>().Hide();
        }

        private void InitializeControls(bool rebuild)
        {
            Utils.FindDeepChild(transform, "CloseButton").GetComponent<Button>().interactable = rebuild;
            _widthSpinBox = Utils.FindDeepChild(transform, "WidthSpinBox").GetComponent<SpinBox>();
            _widthSpinBox.Initialize();
            _widthSpinBox.gameObject.SetActive(!rebuild);
            _floorsSpinBox = Utils.FindDeepChild(transform, "FloorsSpinBox").GetComponent<SpinBox>();
            _floorsSpinBox.Initialize();
            _okButton = Utils.FindDeepChild(transform, "OkButton").GetComponent<Button>();
        }

        private void Update()
        {
            if (_okButton == null)
            {
                return;
            }

            // The spin boxes change without an event, so the price and the button follow them
            // every frame.
            var price = _house == null
                ? House.GetPrice(_widthSpinBox.Value, _floorsSpinBox.Value)
                : _house.GetRebuildPrice(_floorsSpinBox.Value);
            Utils.SetDeepChildText(gameObject, "PriceText", price.ToString("F") + Names.Currency);
            _okButton.interactable = _house == null
                ? _buildHouseCommand.CanExecute(_widthSpinBox.Value, _floorsSpinBox.Value)
                : _reBuildHouseCommand.CanExecute(_floorsSpinBox.Value);
        }
    }
}
