/*
 * A static catalog of every production recipe, keyed by result name and built once in the static
 * constructor. Get hands out copies, so callers can change the lists without touching the catalog.
 * Get returns null for names with no recipe, which Recipe.GetBasicIngredients reads as raw
 * materials. Add requires each recipe to name at least one machine.
 */
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic
{
    public static class RecipesRepository
    {
        private static readonly Dictionary<string, Recipe> _recipesDict;
        static RecipesRepository()
        {
            _recipesDict = new Dictionary<string, Recipe>();
            // Laboriousness is a multiple of DefaultTimeRatio: 1f gives 14400, and 10f for
            // furniture gives 144000.
            var nailRecipe = new Recipe(Names.Nail, 10, 1f * Constants.DefaultTimeRatio);
            nailRecipe.AddIngredient(Names.Iron, 1);
            nailRecipe.MachineNames.Add(Names.NailMachine);
            Add(nailRecipe);

            var boardRecipe = new Recipe(Names.Board, 5, 2f * Constants.DefaultTimeRatio);
            boardRecipe.AddIngredient(Names.Wood, 1);
            boardRecipe.MachineNames.Add(Names.WoodworkingMachine);
            Add(boardRecipe);

            // Ingredients are stored only by name and looked up when Get is called, so
            // registration order does not matter.
            var palletRecipe = new Recipe(Names.Pallet, 1, 2f * Constants.DefaultTimeRatio);
            palletRecipe.AddIngredient(Names.Board, 5);
            palletRecipe.AddIngredient(Names.Nail, 30);
            palletRecipe.MachineNames.Add(Names.WoodworkingMachine);
            Add(palletRecipe);
                       
            var celluloseRecipe = new Recipe(Names.Cellulose, 4, 1f * Constants.DefaultTimeRatio);
            celluloseRecipe.AddIngredient(Names.Wood, 1);
            celluloseRecipe.MachineNames.Add(Names.SawdustMachine);
            Add(celluloseRecipe);

            var furnitureRecipe = new Recipe(Names.Furniture, 1, 10f * Constants.DefaultTimeRatio);
            furnitureRecipe.AddIngredient(Names.Board, 10);
            furnitureRecipe.AddIngredient(Names.Iron, 2);
            furnitureRecipe.MachineNames.Add(Names.WoodworkingMachine);
            Add(furnitureRecipe);
                                   
            var toiletPaperRecipe = new Recipe(Names.ToiletPaper, 5, 1f * Constants.DefaultTimeRatio);
            toiletPaperRecipe.AddIngredient(Names.Cellulose, 1);
            toiletPaperRecipe.MachineNames.Add(Names.ToiletPaperMachine);
            Add(toiletPaperRecipe);                                   

            var toysRecipe = new Recipe(Names.Toys, 1, 3f * Constants.DefaultTimeRatio);
            toysRecipe.AddIngredient(Names.Plastic, 3);
            toysRecipe.MachineNames.Add(Names.PlasticMachine);
            Add(toysRecipe);

            var toolsRecipe = new Recipe(Names.Tools, 1, 2f * Constants.DefaultTimeRatio);
            toolsRecipe.AddIngredient(Names.Plastic, 1);
            toolsRecipe.AddIngredient(Names.Iron, 1);
            toolsRecipe.MachineNames.Add(Names.PlasticMachine);
            Add(toolsRecipe);
            
            var disposableRecipe = new Recipe(Names.DisposableTableware, 20, 2f * Constants.DefaultTimeRatio);
            disposableRecipe.AddIngredient(Names.Plastic, 1);
            disposableRecipe.MachineNames.Add(Names.PlasticMachine);
            Add(disposableRecipe);
        }

        public static Recipe Get(string name)
        {
            if (_recipesDict.ContainsKey(name))
            {
                // A fresh copy is returned each time, but the stored recipe's ingredient
                // ProductSet objects are still shared with that copy.
                return _recipesDict[name].Copy();
            }
            return null;
        }

        private static void Add(Recipe recipe)
        {
            if(!recipe.MachineNames.Any())
            {
                throw new MelranexException("Для рецепта не назначен станок станка");
            }
            // Dictionary.Add throws ArgumentException on a repeated result name, so each product
            // has one recipe.
            _recipesDict.Add(recipe.ResultProductSet.ProductName, recipe);            
        }        
    }
}
