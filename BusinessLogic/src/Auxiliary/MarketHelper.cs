/*
 * Multiplies a market's unit sell or buy price for a product by a quantity to get the total cost
 * of a deal.
 */
namespace BusinessLogic.Auxiliary
{
    public static class MarketHelper
    {
        public static decimal CountTotalSellPrice(Market market, string productName, decimal count)
        {
            return market.GetSellPrice(productName) * count;
        }

        public static decimal CountTotalBuyPrice(Market market, string productName, int count)
        {
            return market.GetBuyPrice(productName) * count;
        }
    }
}
