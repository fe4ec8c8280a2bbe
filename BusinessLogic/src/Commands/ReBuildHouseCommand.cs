namespace BusinessLogic.Commands
{
    public class ReBuildHouseCommand
    {
        private readonly Player _player;

        public ReBuildHouseCommand(Player player)
        {
            _player = player;
        }

        public bool CanExecute(int addHeight)
        {
            return _player.Money >= _player.House.GetRebuildPrice(addHeight);
        }

        /// <summary>
        /// Returns null without paying when money is below the price; otherwise pays first, then
        /// adds the floors on top of the player's house.
        /// </summary>
        public House Execute(int addHeight)
        {
            if (!CanExecute(addHeight))
            {
                return null;
            }
            _player.PaymentSystem.Pay(_player.House.GetRebuildPrice(addHeight), Names.Building, Names.RebuildHouse);
            _player.House.BuildFloors(addHeight);
            return _player.House;
        }
    }
}
