/*
 * Builds each game command once from shared game objects and exposes it through a read-only
 * property, so callers reach all commands through one object. Commands that act on the same
 * player, market or credit manager share those instances, so a change made by one is seen by the
 * others. Only BuyWorkplaceCommand receives the observer. FireCommand and RemoveWorkplaceCommand
 * take no dependencies because they act only on the room passed to them.
 */
using BusinessLogic.Credits;
using BusinessLogic.Notifications;
using BusinessLogic.Payments;

namespace BusinessLogic.Commands
{
    public class Commander
    {
        public Commander(Player player, Market market, RecipeMarket recipeMarket, TimeManager timeManager,
            Notifier notifier, CreditManager creditManager, IObserver observer = null)
        {
            BuyWorkplaceCommand = new BuyWorkplaceCommand(player, market, observer);
            GetWorkplacesPricesCommand = new GetWorkplacesPricesCommand(market);
            RemoveWorkplaceCommand = new RemoveWorkplaceCommand();

            GetMarketPricesCommand = new GetMarketPricesCommand(market);

            HireCommand = new HireCommand(player);
            FireCommand = new FireCommand();

            BuildHouseCommand = new BuildHouseCommand(player);
            ReBuildHouseCommand = new ReBuildHouseCommand(player);

            BuyRecipeCommand = new BuyRecipeCommand(player, recipeMarket);
            GetRecipeMarketPositionsCommand = new GetRecipeMarketPositionsCommand(recipeMarket);

            // The player's PaymentSystem is read once, here, so the command keeps this instance
            // even if the player's property later refers to another one.
            CreateMounthNotificationsCommand = new CreateMounthNotificationsCommand(
                timeManager, player.PaymentSystem, notifier);

            CreateOpponentInfoWindowCommand = new CreateOpponentInfoWindowCommand(timeManager, notifier);

            CalculateCreditEndDateCommand = new CalculateCreditEndDateCommand(timeManager);
            CloseCreditCommand = new CloseCreditCommand(player, creditManager);
            ExtraPayCreditCommand = new ExtraPayCreditCommand(player, creditManager);
        }

        /// <summary>
        /// The properties have no setters, so each command instance stays fixed for the Commander's
        /// lifetime.
        /// </summary>
        public BuildHouseCommand BuildHouseCommand { get; }
        public ReBuildHouseCommand ReBuildHouseCommand { get; }

        public BuyRecipeCommand BuyRecipeCommand { get;  }

        public BuyWorkplaceCommand BuyWorkplaceCommand { get; }

        public CalculateCreditEndDateCommand CalculateCreditEndDateCommand { get; }

        public CloseCreditCommand CloseCreditCommand { get; }

        public CreateMounthNotificationsCommand CreateMounthNotificationsCommand { get;  }

        public CreateOpponentInfoWindowCommand CreateOpponentInfoWindowCommand { get;  }

        public ExtraPayCreditCommand ExtraPayCreditCommand { get; }

        public FireCommand FireCommand { get; }

        public GetMarketPricesCommand GetMarketPricesCommand { get; }

        public GetRecipeMarketPositionsCommand GetRecipeMarketPositionsCommand { get;  }

        public GetWorkplacesPricesCommand GetWorkplacesPricesCommand { get; }

        public HireCommand HireCommand { get; }

        public RemoveWorkplaceCommand RemoveWorkplaceCommand { get; }
    }
}
