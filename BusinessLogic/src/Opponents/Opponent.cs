/*
 * Simulates a rival producer that trades one recipe on the shared market. On each Update, while
 * not bankrupt, ProducionInfo converts elapsed game time into executions. Every execution calls
 * Market.Buy for one unit of the recipe's result and Market.Sell for each basic ingredient.
 * UpdateMounthState, which GameStateManager calls each month, records the month's change in money
 * as PrevMounthProfit.
 */
namespace BusinessLogic.Opponents
{
    public class Opponent
    {
        private readonly Market _market;
        private TimeManager _timeManager;
        private ProducionInfo _productionInfo;
        private decimal _prevMounthMoney;

        public Opponent(string name, Market market, TimeManager timeManager, decimal startMoney,
            string recipeName, int productivityAtMounth)
        {
            Recipe = RecipesRepository.Get(recipeName);
            Name = name;
            _market = market;
            _timeManager = timeManager;
            // Monthly productivity is divided by Constants.SecondsAtMounts to give a rate per
            // second for ProducionInfo.
            _productionInfo = new ProducionInfo(productivityAtMounth / Constants.SecondsAtMounts);
            Money = startMoney;
            _prevMounthMoney = startMoney;
            PrevMounthProfit = 0;
        }

        /// <summary>
        /// Money below 0 stops all activity, but a balance of exactly 0 still trades.
        /// </summary>
        public bool Bankrupt => Money < 0;

        public decimal Money { get; set; }

        public string Name { get; }

        public decimal PrevMounthProfit { get; private set; }

        public Recipe Recipe { get; }

        public void UpdateMounthState()
        {
            // Profit is the difference from the previous snapshot: going from 100 to 130 gives 30.
            this.PrevMounthProfit = this.Money - this._prevMounthMoney;
            this._prevMounthMoney = this.Money;
        }

        public void Update()
        {
            if (_timeManager == null)
            {
                return;
            }

            if (Bankrupt)
            {
                return;
            }

            var executions = _productionInfo.Update(_timeManager.DeltaTime, 1);

            for (int i = 0; i < executions; i++)
            {
                _market.Buy(this, Recipe.ResultProductSet.ProductName, 1);

                foreach (var ingredient in Recipe.GetBasicIngredients(Recipe))
                {
                    var name = ingredient.Key;
                    // Sells the ingredient amount needed for one unit of the result, which
                    // GetBasicIngredients gives per unit.
                    _market.Sell(this, name, ingredient.Value);
                }
            }
        }
    }
}
