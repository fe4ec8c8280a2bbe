/*
 * Hands back the recipe market's positions as the market exposes them, without filtering or
 * sorting.
 */
using System.Collections.Generic;

namespace BusinessLogic.Commands
{
    public class GetRecipeMarketPositionsCommand
    {
        private readonly RecipeMarket _recipeMarket;

        public GetRecipeMarketPositionsCommand(RecipeMarket recipeMarket)
        {
            _recipeMarket = recipeMarket;
        }

        public List<RecipeMarketPosition> Execute()
        {
            return _recipeMarket.MarketPositions;
        }
    }
}
