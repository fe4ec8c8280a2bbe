/*
 * Buys a recipe from the recipe market and registers it with the named machines, first through
 * WorkplaceFactory by machine name and then on each machine already standing in the player's
 * house. Nothing happens when the market cannot sell the recipe.
 */
using BusinessLogic.Machines;
using System.Linq;

namespace BusinessLogic.Commands
{
    public class BuyRecipeCommand
    {
        private readonly Player _player;
        private readonly RecipeMarket _recipeMarket;

        public BuyRecipeCommand(Player player, RecipeMarket recipeMarket)
        {
            _player = player;
            _recipeMarket = recipeMarket;
        }

        public bool CanExecute(string recipeName)
        {
            return _recipeMarket.CanSell(recipeName);
        }

        public void Execute(string recipeName)
        {
            if (!CanExecute(recipeName))
            {
                return;
            }

            var position = _recipeMarket.Sell(recipeName);

            foreach (string machine in position.Recipe.MachineNames)
            {
                WorkplaceFactory.AddRecipeToMachine(machine, recipeName);
            }

            // Machines already placed in rooms get the recipe added to their own Recipes list, and
            // rooms whose workplace is null or not a Machine are skipped.
            foreach (var room in _player.House.GetRooms())
            {
                var machine = room.WorkPlace as Machine;
                if (machine != null && position.Recipe.MachineNames.Contains(machine.Name))
                {
                    machine.Recipes.Add(position.Recipe);
                }
            }
        }
    }
}
