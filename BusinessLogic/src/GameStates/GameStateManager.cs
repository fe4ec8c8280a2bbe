/*
 * Builds a new game and drives it frame by frame through a small state machine. Start wires the
 * time manager, market, player, credits, six opponents and commands together, hooks monthly
 * processing to TimeManager.NewMounth, and raises Started with a GameInfo bundle. Update advances
 * time, player, market and opponents, then follows the progression None, WaitFirstCredit,
 * WaitHouseBuilt, GameInProgress. GameInProgress toggles with LessZeroMoney whenever the player's
 * money crosses zero, and each transition raises its own event.
 */
using System;
using System.Linq;
using BusinessLogic;
using BusinessLogic.Commands;
using BusinessLogic.Credits;
using BusinessLogic.Notifications;
using BusinessLogic.Opponents;

namespace BusinessLogic.GameStates
{
    public class GameStateManager
    {
        public event EventHandler AboveZeroMoney;

        public event EventHandler CreditTaken;

        public event EventHandler HouseBuilt;

        public event EventHandler LessZeroMoney;

        public event EventHandler<GameInfo> Started;

        public event EventHandler Win;

        private GameInfo _gameInfo;

        private GameState _gameState;

        public GameStateManager()
        {
            _gameState = GameState.None;
        }

        public void Start()
        {
            var timeManager = new TimeManager(Constants.DefaultStartDate, Constants.DefaultTimeRatio);
            var market = new Market(timeManager);
            var notifier = new Notifier();
            // The player starts with 0 money, which is why a positive balance later signals that
            // the first credit was taken.
            var player = new Player(0, timeManager);
            var creditManager = new CreditManager(player.PaymentSystem);
            var opponents = new[]
            {
                new Opponent("Fastener Ltd.", market, timeManager, 100, Names.Nail, 60),
                new Opponent("Orc Lumbercuts", market, timeManager, 100, Names.Board, 30),
                new Opponent("Engelz and Sunz", market, timeManager, 100, Names.Pallet, 15),
                new Opponent("Plasticunt", market, timeManager, 100, Names.Toys, 20),
                new Opponent("Blayer Corporation", market, timeManager, 100, Names.Tools, 20),
                new Opponent("Preacher Of Clean", market, timeManager, 100, Names.ToiletPaper, 50)
            };

            var commander = new Commander(player, market, new RecipeMarket(player), timeManager, notifier,
                creditManager);
            commander.CreateMounthNotificationsCommand.Execute();

            // Each month runs in a fixed order: salary first, then credit instalments, then a
            // profit snapshot for each opponent that is not bankrupt.
            timeManager.NewMounth += (sender, args) =>
            {
                player.PayMounthSalary();
                creditManager.OnEndOfMounth();
                foreach (var opponent in opponents)
                {
                    if (opponent.Bankrupt)
                    {
                        continue;
                    }

                    opponent.UpdateMounthState();
                }
            };
            _gameState = GameState.WaitFirstCredit;
            _gameInfo = new GameInfo(player, timeManager, market, creditManager, commander, notifier, opponents);
            Started?.Invoke(this, _gameInfo);
        }

        public void Update(float deltaTime = 0)
        {
            // Before Start has run there is nothing to update.
            if (_gameInfo == null)
            {
                return;
            }

            _gameInfo.TimeManager.Update(deltaTime);
            _gameInfo.Player.Update();
            _gameInfo.Market.Update();
            foreach (var opponent in _gameInfo.Opponents)
            {
                opponent.Update();
            }

            // Win is raised on every Update for as long as any opponent is bankrupt, not just
            // once.
            if (_gameInfo.Opponents.Any(o => o.Bankrupt))
            {
                Win?.Invoke(this, null);
            }

            switch (_gameState)
            {
                case GameState.None:
                    return;

                case GameState.WaitFirstCredit:
                    CheckCreditTaken();
                    break;

                case GameState.WaitHouseBuilt:
                    CheckHouseBuiltAndInitWorkplaceFactory();
                    break;

                case GameState.GameInProgress:
                    CheckLessZeroMoneyAndReact();
                    break;

                case GameState.LessZeroMoney:
                    CheckAboveZeroMoneyAndReact();
                    break;

                default:
                    // Any state without a case here throws.
                    throw new MelranexException($"Необрабатываемое состояние: {_gameState}");
            }
        }

        /// <summary>
        /// Leaving the negative state needs strictly positive money, so a balance of exactly 0
        /// keeps time stopped.
        /// </summary>
        private void CheckAboveZeroMoneyAndReact()
        {
            if (_gameInfo.Player.Money <= 0)
            {
                return;
            }

            _gameState = GameState.GameInProgress;
            _gameInfo.TimeManager.ResumeForceStop();
            AboveZeroMoney?.Invoke(this, null);
        }

        /// <summary>
        /// Money above 0 counts as the first credit taken and moves the game on to waiting for a
        /// house.
        /// </summary>
        private void CheckCreditTaken()
        {
            if (_gameInfo.Player.Money <= 0)
            {
                return;
            }

            _gameState = GameState.WaitHouseBuilt;
            CreditTaken?.Invoke(this, null);
        }

        /// <summary>
        /// WorkplaceFactory.Initialize reads player.House.Store, so it can only run once a house
        /// exists.
        /// </summary>
        private void CheckHouseBuiltAndInitWorkplaceFactory()
        {
            if (_gameInfo.Player.House == null)
            {
                return;
            }

            WorkplaceFactory.Initialize(_gameInfo.Player, _gameInfo.Market, null);
            _gameState = GameState.GameInProgress;
            HouseBuilt?.Invoke(this, null);
        }

        /// <summary>
        /// A balance of exactly 0 is still allowed. Only a negative balance stops time through
        /// ForceStop, and it stays stopped until CheckAboveZeroMoneyAndReact resumes it.
        /// </summary>
        private void CheckLessZeroMoneyAndReact()
        {
            if (_gameInfo.Player.Money >= 0)
            {
                return;
            }

            _gameState = GameState.LessZeroMoney;
            _gameInfo.TimeManager.ForceStop();
            LessZeroMoney?.Invoke(this, null);
        }
    }
}
