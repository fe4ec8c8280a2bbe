using BusinessLogic;
using BusinessLogic.Commands;
using BusinessLogic.Credits;
using BusinessLogic.GameStates;
using Xunit;

// WorkplaceFactory and HumanResourcesRepository are static, as the game has one of each, so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melranex.Tests
{
    /// <summary>
    /// A game started through GameStateManager, as GameManager starts it.
    /// </summary>
    internal class Game
    {
        public Game()
        {
            Manager = new GameStateManager();
            Manager.Started += (sender, info) => Info = info;
            Manager.Start();
        }

        public Commander Commander => Info.Commander;
        public GameInfo Info { get; private set; }
        public GameStateManager Manager { get; }
        public Player Player => Info.Player;

        /// <summary>
        /// Takes the first credit and builds a 3 by 2 house, each followed by the frame that
        /// notices it, so the game is in progress.
        /// </summary>
        public static Game Playing(decimal credit = 1000)
        {
            var game = new Game();
            game.TakeCredit(credit);
            game.Manager.Update();
            game.Commander.BuildHouseCommand.Execute(3, 2);
            game.Manager.Update();
            return game;
        }

        /// <summary>
        /// Buys the workplace into the first room and hires its employee.
        /// </summary>
        public IWorkPlace Staffed(string workplace)
        {
            Commander.BuyWorkplaceCommand.Execute(workplace, Room(0));
            Commander.HireCommand.Execute(Room(0));
            return Room(0).WorkPlace;
        }

        public Credit TakeCredit(decimal sum)
        {
            var credit = new Credit(sum, 20, 12);
            Info.CreditManager.AddCredit(credit);
            return credit;
        }

        public Room Room(int number)
        {
            return Player.House.GetRoom(number, 0);
        }

        /// <summary>
        /// Runs one-second frames until the month changes and returns the money each rival had
        /// before the frame that ended the month.
        /// </summary>
        public decimal[] RunToNextMonth()
        {
            var month = Info.TimeManager.CurrentDateTime.Month;
            var money = new decimal[Info.Opponents.Length];
            while (Info.TimeManager.CurrentDateTime.Month == month)
            {
                for (var i = 0; i < money.Length; i++)
                {
                    money[i] = Info.Opponents[i].Money;
                }
                Manager.Update(1f);
            }
            return money;
        }
    }
}
