/*
 * Adds production orders by product name, merging each new request into the existing order for
 * that name.
 */
namespace BusinessLogic.Orders
{
    public class OrderKeeper : OrderKeeperBase
    {
        /// <summary>
        /// An existing fixed order turns infinite but keeps its Count.
        /// </summary>
        public void AddInfiniteOrder(string name)
        {
            var order = GetExistingOrder(name);
            if (order == null)
            {
                order = new Order();
                order.InitializeInfinity(name);
                this.Add(order);
            }

            order.Infinite = true;
        }

        /// <summary>
        /// A new order starts at 0 and is then raised, so adding 3 and later 2 yields a single
        /// order of 5.
        /// </summary>
        public void AddOrder(string name, int count)
        {
            var order = this.GetExistingOrder(name);
            if (order == null)
            {
                order = new Order();
                order.Initialize(name, 0);
                this.Add(order);
            }

            order.ChangeOrder(count);
        }
    }
}
