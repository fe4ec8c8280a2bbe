/*
 * Buys a workplace from the market into a given room when the player can afford it, and reports
 * success or failure as a formatted message through Say.
 */
using BusinessLogic.Machines;

namespace BusinessLogic.Commands
{
    public class BuyWorkplaceCommand : Observable
    {
        readonly Market _market;
        readonly Player _player;

        public BuyWorkplaceCommand(Player player, Market market, IObserver observer = null)
            : base(observer)
        {
            _player = player;
            _market = market;
        }

        public void Execute(string name, Room room)
        {
            // A price equal to the player's money is allowed, and only a strictly higher price
            // fails, which leaves the room unchanged.
            if (_market.GetSellPrice(name) > _player.Money)
            {
                var failedNotification = LogMessages.CommandUnfinished + LogMessages.NotEnoughMoney;
                var failedMessage = string.Format(LogMessages.CommandExecuted, LogMessages.CommandBuyWorkplace, failedNotification);
                this.Say(failedMessage);
                return;
            }

            room.WorkPlace = _market.SellWorkplace(_player, name);
            var notification = string.Format(LogMessages.CommandExecuted, LogMessages.CommandBuyWorkplace, LogMessages.CommandFinished);
            this.Say(notification);
        }
    }
}
