/*
 * Fills an empty room with a hired employee, paying Constants.HirePrice first; money must strictly
 * exceed that price.
 */
namespace BusinessLogic.Commands
{
    public class HireCommand
    {
        private readonly Player _player;

        public HireCommand(Player player)
        {
            _player = player;
        }

        public bool CanExecute(Room room)
        {            
            return _player.Money > Constants.HirePrice && room.Employee == null;
        }

        public void Execute(Room room)
        {
            if (!CanExecute(room))
            {
                // Refusal is silent, so callers must check CanExecute to know whether hiring
                // happened.
                return;
            }
            _player.PaymentSystem.Pay(Constants.HirePrice, Names.Empoloyes, Names.Hire);
            room.Employee = HumanResourcesRepository.Hire();
        }
    }
}
