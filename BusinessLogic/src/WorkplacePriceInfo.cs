/*
 * Immutable pairing of a workplace name with a decimal price.
 */
namespace BusinessLogic
{
    public class WorkplacePriceInfo
    {
        public WorkplacePriceInfo(string name, decimal price)
        {
            Name = name;
            Price = price;
        }

        public string Name { get; }

        public decimal Price { get; }
    }
}
