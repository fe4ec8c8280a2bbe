/*
 * Holds a named pair of buy and sell prices; the name is fixed after construction, while both
 * prices can be reassigned.
 */
namespace BusinessLogic
{
    public class MarketPosition
    {
        public MarketPosition(string name, decimal buyPrice, decimal sellPrice)
        {
            Name = name;
            BuyPrice = buyPrice;
            SellPrice = sellPrice;
        }

        public decimal BuyPrice { get; set; }
        public string Name { get; }
        public decimal SellPrice { get; set; }
    }
}
