/*
 * Tracks one product's available quantity on the market and prices it through a linear
 * PriceFunction, so more quantity means a lower price. Quantity starts at half the maximum, drifts
 * by income per unit of time in Update, and is changed directly by AddQuantity. A 10% commission
 * is applied on either side of the base price.
 */
namespace BusinessLogic.Prices
{
    public class MarketGlass
    {
        private decimal _currentQuantity;
        private readonly int _maxQuantity;
        private const decimal COMMISSION = 0.1m;

        private readonly decimal _income;
        private readonly PriceFunction _priceFunction;

        public MarketGlass(string productName, decimal minPrice, decimal maxPrice, int maxQuantity, decimal income)
        {
            ProductName = productName;
            _maxQuantity = maxQuantity;
            // Integer division: a maximum of 101 starts at 50.
            _currentQuantity = _maxQuantity / 2;
            _priceFunction = new PriceFunction(minPrice, maxPrice, maxQuantity);
            _income = income;
        }

        public string ProductName { get; }

        public void AddQuantity(decimal quantity)
        {
            // Only the upper bound is enforced here.
            _currentQuantity += quantity;
            if (_currentQuantity > _maxQuantity)
            {
                _currentQuantity = _maxQuantity;
            }
        }

        public decimal GetPrice()
        {
            // A fractional quantity is truncated before pricing.
            return _priceFunction.GetPrice((int)_currentQuantity);
        }

        public decimal GetPriceLevel()
        {
            return _priceFunction.GetPriceLevel((int)_currentQuantity);
        }

        public void Update(float deltaTime)
        {
            // Income can be negative, so the quantity is clamped to the range 0 to the maximum.
            _currentQuantity += _income * (decimal) deltaTime;
            if (_currentQuantity < 0)
            {
                _currentQuantity = 0;
            }

            if (_currentQuantity > _maxQuantity)
            {
                _currentQuantity = _maxQuantity;
            }
        }

        /// <summary>
        /// With a base price of 15, the buy price is 13.5 and the sell price is 16.5.
        /// </summary>
        public decimal GetBuyPrice()
        {
            return GetPrice() * (1 - COMMISSION);
        }
        
        public decimal GetSellPrice()
        {
            return GetPrice() * (1 + COMMISSION);
        }
    }
}
