/*
 * Makes a partial credit payment of a chosen amount through the credit manager, limited by the
 * player's money and by the credit's remaining value.
 */
using BusinessLogic.Credits;

namespace BusinessLogic.Commands
{
    public class ExtraPayCreditCommand
    {
        private readonly CreditManager _creditManager;
        private readonly Player _player;

        public ExtraPayCreditCommand(Player player, CreditManager creditManager)
        {
            _player = player;
            _creditManager = creditManager;
        }

        public bool CanExecute(Credit credit, decimal payment)
        {
            // Both limits must hold: with 300 money and 500 owed, a payment of 400 is refused
            // while a payment of 300 passes.
            return payment <= _player.Money && payment <= credit.RestValue;
        }

        public void Execute(Credit credit, decimal payment)
        {
            if (CanExecute(credit, payment))
            {
                _creditManager.MakePayment(credit, payment);
            }
        }
    }
}
