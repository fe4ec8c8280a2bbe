namespace BusinessLogic.Orders
{
    /// <summary>
    /// Order that also records whether it buys or sells.
    /// </summary>
    public class SaleOrder : Order
    {
        public bool Buying { get; set; }
    }
}
