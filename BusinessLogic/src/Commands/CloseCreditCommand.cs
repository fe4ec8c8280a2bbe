/*
 * Repays a credit's whole remaining value in one payment through the credit manager, if the player
 * has at least that much money.
 */
using BusinessLogic.Credits;

namespace BusinessLogic.Commands
{
    public class CloseCreditCommand
    {
        private readonly CreditManager _creditManager;
        private readonly Player _player;

        public CloseCreditCommand(Player player, CreditManager creditManager)
        {
            _player = player;
            _creditManager = creditManager;
        }

        public bool CanExecute(Credit credit)
        {
            return credit.RestValue <= _player.Money;
        }

        public void Execute(Credit credit)
        {
            // When the player cannot cover the rest, Execute does nothing and reports nothing.
            if (CanExecute(credit))
            {
                _creditManager.MakePayment(credit, credit.RestValue);
            }
        }
    }
}
