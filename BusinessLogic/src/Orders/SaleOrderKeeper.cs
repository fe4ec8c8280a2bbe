/*
 * Keeps buy and sell orders per product, merging each new request into the existing order for that
 * product.
 */
namespace BusinessLogic.Orders
{
    public class SaleOrderKeeper : OrderKeeperBase
    {
        public void AddFixedBuy(string name, int count)
        {
            AddSaleOrder(name, true, count);
        }

        public void AddFixedSell(string name, int count)
        {
            AddSaleOrder(name, false, count);
        }

        public void AddInfiniteBuy(string name)
        {
            AddSaleOrder(name, true);
        }

        public void AddInfiniteSell(string name)
        {
            AddSaleOrder(name, false);
        }

        /// <summary>
        /// A null count means an infinite request.
        /// </summary>
        private void AddSaleOrder(string name, bool buying, int? count = null)
        {
            var order = (SaleOrder)GetExistingOrder(name);
            if (order == null)
            {
                var newOrder = new SaleOrder();
                if (!count.HasValue)
                {
                    newOrder.InitializeInfinity(name);
                }
                else
                {
                    newOrder.Initialize(name, count.Value);
                }

                newOrder.Buying = buying;
                Add(newOrder);
            }
            else
            {
                // An infinite order absorbs any later request, even one in the opposite direction.
                if (order.Infinite)
                {
                    return;
                }

                // An infinite request turns a fixed order infinite in the requested direction.
                if (!count.HasValue)
                {
                    order.Infinite = true;
                    order.Buying = buying;
                    return;
                }

                if (order.Buying == buying)
                {
                    order.ChangeOrder(count.Value);
                    return;
                }

                // A request in the opposite direction that is smaller than the existing count just
                // shrinks it: buy 5, then sell 3, leaves buy 2.
                if (order.Count > count.Value)
                {
                    order.ChangeOrder(-count.Value);
                    return;
                }

                // Otherwise the direction flips and Count becomes the new amount minus the old
                // one: buy 3, then sell 5, leaves sell 2. Equal amounts leave Count at 0, so the
                // order is finished.
                order.Buying = buying;
                order.ChangeOrder(count.Value - order.Count * 2);
            }
        }
    }
}
