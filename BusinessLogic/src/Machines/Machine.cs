/*
 * A production workplace that turns orders into products. Orders arrive through OrdersKeeper. On
 * each Update, once an employee is assigned, the machine picks a recipe whose result some order
 * needs and that Store.Check accepts, takes its ingredients out of Store and advances
 * ProducionInfo. For each completed execution it saves the result to Store and reduces the
 * matching order. Stop, or an empty order list, cancels the work and returns the ingredients of
 * the recipe in progress.
 */
using System.Collections.Generic;
using System.Linq;
using BusinessLogic.Orders;

namespace BusinessLogic.Machines
{
    public class Machine : Observable, IWorkPlace
    {
        private Recipe _currentRecipe;

        public Machine() : this("Станок", new Store(), null) { }

        public Machine(string name, Store store, IObserver observer = null) : base(observer)
        {
            this.Store = store;
            Name = name;
            // ProducionInfo.Update later yields the number of executions completed, given the
            // elapsed time and the recipe's laboriousness.
            ProducionInfo = new ProducionInfo(0.5f);
            Recipes = new List<Recipe>();
            this.OrdersKeeper = new OrderKeeper();
        }

        public float CurrentProgress => this.ProducionInfo.CurrentProgress;

        public Recipe CurrentRecipe
        {
            get => _currentRecipe;
            // ProductChanged fires only when a different recipe instance is set, so repeated null
            // assignments raise nothing.
            private set
            {
                if (ReferenceEquals(_currentRecipe, value))
                {
                    return;
                }

                _currentRecipe = value;
                this.ProductChanged?.Invoke(this, null);
            }
        }

        public Employee Employee { get; set; }

        public bool HasOrders => !this.OrdersKeeper.AllExecuted;

        public OrderKeeper OrdersKeeper { get; }

        public ProducionInfo ProducionInfo { get; protected set; }

        public System.EventHandler ProductChanged { get; set; }

        public List<Recipe> Recipes { get; }

        public Store Store { get; set; }

        /// <summary>
        /// Clearing the orders means the next Update sees no work. Ingredients of an unfinished
        /// recipe go back to Store; when there is no recipe, only the progress is zeroed.
        /// </summary>
        public void Stop()
        {
            this.OrdersKeeper.Orders.Clear();
            if (ProducionInfo.CurrentProgress > 0 || this.CurrentRecipe != null)
            {
                ProducionInfo.CurrentProgress = 0;

                if (this.CurrentRecipe == null)
                {
                    return;
                }

                foreach (var productSet in this.CurrentRecipe.ProductSets)
                {
                    Store.Save(productSet);
                }
            }

            CurrentRecipe = null;
        }

        public void Update(float deltaTime)
        {
            // HasOrders reads AllExecuted, which also prunes finished orders as a side effect.
            if (!HasOrders)
            {
                if (CurrentRecipe != null)
                {
                    this.Stop();
                }

                return;
            }

            if (Employee == null)
            {
                return;
            }

            if (CurrentRecipe == null)
            {
                if (!StartNewProduction())
                {
                    return;
                }
            }

            // Each iteration is one finished unit: save it, count it against its order, then start
            // the next recipe at once. StartNewProduction zeroes progress every time it runs.
            var executions = ProducionInfo.Update(deltaTime, CurrentRecipe.Laboriousness);
            for (int i = 0; i < executions; i++)
            {
                this.Say(LogMessages.SavedToStore + this.CurrentRecipe.ResultProductSet.ToString());
                Store.Save(CurrentRecipe.ResultProductSet);
                var order = this.OrdersKeeper.ReduceCount(CurrentRecipe.ResultProductSet);
                if (order.Finished)
                {
                    this.Say(string.Format(LogMessages.OrderExecuted, order.InitialToString()));
                }

                if (!this.StartNewProduction())
                {
                    return;
                }
            }
        }

        private Recipe SelectRecipe()
        {
            // Fixed orders are tried before infinite ones, so finite requests are served first.
            foreach (var order in this.OrdersKeeper.GetFixedBeforeInfinite())
            {
                var result = this.Recipes.FirstOrDefault(r => r.ResultProductSet.ProductName == order.ProductName);

                if (result != null && this.Store.Check(result))
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Progress is reset even when no recipe is found, which leaves the machine idle at zero.
        /// </summary>
        private bool StartNewProduction()
        {
            this.ProducionInfo.CurrentProgress = 0;
            this.CurrentRecipe = this.SelectRecipe();
            if (this.CurrentRecipe == null)
            {
                return false;
            }

            this.TakeIngredients();
            return true;
        }

        private void TakeIngredients()
        {
            foreach (ProductSet productSet in CurrentRecipe.ProductSets)
            {
                Store.Get(productSet);
                Say(LogMessages.TakenFromStore + productSet);
            }
        }
    }
}
