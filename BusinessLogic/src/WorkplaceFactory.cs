/*
 * Creates workplaces by name from shared static state. The binding of machine names to recipe
 * names is built by the static constructor and rebuilt by every Initialize. Initialize also
 * captures the player, the market, the house's store and an observer, which Create needs, so it
 * must run before Create. A machine name yields a new Machine on the shared store, filled with its
 * bound recipes from RecipesRepository; the sales office name yields a SalesOffice.
 */
using System;
using System.Collections.Generic;
using BusinessLogic.Machines;
using BusinessLogic.Prices;

namespace BusinessLogic
{
    public static class WorkplaceFactory
    {
        static WorkplaceFactory()
        {
            InitializeRecipes();
        }

        public static IObserver _observer;
        public static Store _store;
        private static Dictionary<string, HashSet<string>> _machineRecipesBinding;
        private static Market _market;
        private static Player _player;
        
        /// <summary>
        /// Throws on a duplicate recipe. An unknown machine name gets an empty set created first.
        /// </summary>
        public static void AddRecipeToMachine(string machineName, string recipeName)
        {
            HashSet<string> recipeNames = GetMachineRecipeNames(machineName);

            if (recipeNames.Contains(recipeName))
            {
                throw new MelranexException($"Рецепт {recipeName} уже был в станке {machineName}");
            }

            recipeNames.Add(recipeName);
        }

        public static IWorkPlace Create(string name)
        {
            switch (name)
            {
                case Names.NailMachine:
                case Names.WoodworkingMachine:
                case Names.PlasticMachine:
                case Names.ToiletPaperMachine:
                case Names.SawdustMachine:
                    {
                        var machine = new Machine(name, _store, _observer);
                        FillRecipes(machine);
                        return machine;
                    }

                case Names.SalesOffice:
                    return new SalesOffice(_player, _store, _market, _observer);

                // Any name not listed above throws.
                default:
                    throw new MelranexException("Для " + name + " нет кода создания в WorkplaceFactory");
            }
        }

        /// <summary>
        /// Needs player.House to be set already. Rebuilding the bindings drops any recipes added
        /// earlier through AddRecipeToMachine.
        /// </summary>
        public static void Initialize(Player player, Market market, IObserver observer = null)
        {
            _player = player;
            _market = market;
            _store = player.House.Store;
            _observer = observer;
            InitializeRecipes();
        }

        public static void InitializeRecipes()
        {
            _machineRecipesBinding = new Dictionary<string, HashSet<string>>();

            AddRecipeToMachine(Names.NailMachine, Names.Nail);
            AddRecipeToMachine(Names.WoodworkingMachine, Names.Board);
            AddRecipeToMachine(Names.SawdustMachine, Names.Cellulose);
            AddRecipeToMachine(Names.ToiletPaperMachine, Names.ToiletPaper);
            AddRecipeToMachine(Names.PlasticMachine, Names.DisposableTableware);
        }

        private static void FillRecipes(Machine machine)
        {
            foreach (var recipeName in GetMachineRecipeNames(machine.Name))
            {
                machine.Recipes.Add(RecipesRepository.Get(recipeName));
            }
        }

        /// <summary>
        /// Creates and stores an empty set for an unknown name, so merely asking adds an entry.
        /// </summary>
        private static HashSet<string> GetMachineRecipeNames(string machineName)
        {
            if (!_machineRecipesBinding.ContainsKey(machineName))
            {
                _machineRecipesBinding.Add(machineName, new HashSet<string>());
            }
            return _machineRecipesBinding[machineName];
        }
    }
}
