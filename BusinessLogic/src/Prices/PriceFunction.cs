/*
 * Linear price curve: the maximum price at quantity 0, falling evenly to the minimum price at the
 * maximum quantity.
 */
namespace BusinessLogic.Prices
{
    public class PriceFunction
    {
        private readonly decimal _maxPrice;
        private readonly int _maxQuantity;
        private readonly decimal _minPrice;

        public PriceFunction(decimal minPrice, decimal maxPrice, int maxQuantity)
        {
            _minPrice = minPrice;
            _maxPrice = maxPrice;
            _maxQuantity = maxQuantity;
        }

        public decimal GetPrice(int currentQuantity)
        {
            var actualQuantity = currentQuantity > _maxQuantity ? _maxQuantity : currentQuantity;
            // Min 10, max 20, maximum quantity 100 and quantity 50 give 15. Any quantity above the
            // maximum is priced at the minimum.
            return _maxPrice - (_maxPrice - _minPrice) / _maxQuantity * actualQuantity;
        }

        public decimal GetPriceLevel(int currentQuantity)
        {
            // Normalises the price to the range 0 to 1 between min and max; the example above
            // gives 0.5.
            return (this.GetPrice(currentQuantity) - this._minPrice) / (this._maxPrice - this._minPrice);
        }
    }
}
