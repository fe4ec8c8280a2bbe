/*
 * Sells recipes to one player. Each position can be bought only once and is removed after
 * purchase, and payment goes through the player's PaymentSystem.
 */
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic
{
    public class RecipeMarket
    {
        private readonly Player _player;
        public RecipeMarket(Player player)
        {
            _player = player;
            MarketPositions = new List<RecipeMarketPosition>()
            {
                new RecipeMarketPosition(Names.Pallet, 15),
                new RecipeMarketPosition(Names.Furniture, 30),
                new RecipeMarketPosition(Names.Tools, 30),
                new RecipeMarketPosition(Names.Toys, 30)
            };
        }

        public List<RecipeMarketPosition> MarketPositions { get; }

        public bool CanSell(string name)
        {
            var position = GetRecipeMarketPosition(name);
            return _player.Money >= position.Price;
        }

        /// <summary>
        /// Returns null without charging when money is short; CanSell applies the same test.
        /// </summary>
        public RecipeMarketPosition Sell(string name)
        {
            var position = GetRecipeMarketPosition(name);
            if (_player.Money < position.Price)
            {
                return null;
            }
            _player.PaymentSystem.Pay(position.Price, Names.BuyRecipe, name);
            MarketPositions.Remove(position);
            return position;
        }

        private RecipeMarketPosition GetRecipeMarketPosition(string name)
        {
            // First throws InvalidOperationException for a name that is not listed, including one
            // already sold, so CanSell and Sell fail the same way.
            return MarketPositions.First(p => p.Recipe.ResultProductSet.ProductName == name);
        }
    }
}
