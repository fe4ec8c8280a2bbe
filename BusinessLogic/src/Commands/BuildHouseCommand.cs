/*
 * Buys a house for a player: CanExecute compares the player's money with House.GetPrice for the
 * size, and Execute pays that price, then replaces the player's house with a new one.
 */
namespace BusinessLogic.Commands
{
    public class BuildHouseCommand
    {
        private readonly Player _player;

        public BuildHouseCommand(Player player)
        {
            _player = player;
        }

        public bool CanExecute(int width, int height)
        {
            return _player.Money >= House.GetPrice(width, height);
        }

        public House Execute(int width, int height)
        {
            if (!CanExecute(width, height))
            {
                // Null means the purchase was refused; nothing is paid and the old house stays.
                return null;
            }
            _player.PaymentSystem.Pay(House.GetPrice(width, height), Names.Building, Names.NewHouse);
            _player.House = new House(width, height);
            return _player.House;
        }
    }
}
