/*
 * Pairs a price with a recipe copy fetched from RecipesRepository; Recipe is null if the name has
 * no recipe.
 */
namespace BusinessLogic
{
    public class RecipeMarketPosition
    {
        public RecipeMarketPosition(string name, decimal price)
        {
            Recipe = RecipesRepository.Get(name);
            Price = price;
        }

        public decimal Price { get; }
        public Recipe Recipe { get; }
    }
}
