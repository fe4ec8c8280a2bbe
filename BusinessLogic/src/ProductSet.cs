/*
 * A mutable pair of name and count, used for stock, ingredients and trades; Copy gives an
 * independent instance, and ToString gives "name: count" for logs.
 */
namespace BusinessLogic
{
    public class ProductSet
    {
        public ProductSet(string name, int count)
        {
            ProductName = name;
            Count = count;
        }

        public int Count { get; set; }
        public string ProductName { get; }

        public ProductSet Copy()
        {
            return new ProductSet(ProductName, Count);
        }

        public override string ToString()
        {
            return $"{ProductName}: {Count}";
        }
    }
}
