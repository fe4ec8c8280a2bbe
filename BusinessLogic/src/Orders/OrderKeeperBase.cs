/*
 * Stores orders in a set and provides the shared operations: pruning finished orders, listing
 * fixed orders before infinite ones, counting produced goods off an order, and removal. Changed is
 * raised on add, on removal, and when ReduceCount finishes an order. Lookup is by product name and
 * takes the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Orders
{
    public class OrderKeeperBase
    {
        public OrderKeeperBase()
        {
            this.Orders = new HashSet<Order>();
        }

        /// <summary>
        /// Reading this property has a side effect: it replaces Orders with a new set holding only
        /// unfinished orders, without raising Changed. Code holding the old set keeps stale
        /// entries.
        /// </summary>
        public bool AllExecuted
        {
            get
            {
                this.Orders = new HashSet<Order>(this.Orders.Where(o => !o.Finished));
                return !this.Orders.Any();
            }
        }

        public EventHandler Changed;

        public HashSet<Order> Orders { get; private set; }

        public List<Order> GetFixedBeforeInfinite()
        {
            var result = this.Orders.Where(o => !o.Infinite).ToList();
            result.AddRange(this.Orders.Where(o => o.Infinite));
            return result;
        }

        /// <summary>
        /// Throws when no order matches the product name. An infinite order is returned unchanged.
        /// A fixed order is reduced by the set's count and removed once finished.
        /// </summary>
        public Order ReduceCount(ProductSet productSet)
        {
            var order = this.GetExistingOrder(productSet.ProductName);
            if (order == null)
            {
                throw new MelranexException("Приказ перевыполнен");
            }

            if (order.Infinite)
            {
                return order;
            }

            order.AccomplishProduct(productSet.Count);
            if (order.Finished)
            {
                this.Orders.Remove(order);
                Changed?.Invoke(this, null);
            }

            return order;
        }

        /// <summary>
        /// Throws when no order exists for the name.
        /// </summary>
        public void RemoveOrder(string name)
        {
            var order = GetExistingOrder(name);
            if (order == null)
            {
                throw new MelranexException("Попытка удаления несуществующего приказа");
            }

            Orders.Remove(order);
            Changed?.Invoke(this, null);
        }

        protected void Add(Order order)
        {
            this.Orders.Add(order);
            Changed?.Invoke(this, null);
        }

        protected Order GetExistingOrder(string name)
        {
            return this.Orders.FirstOrDefault(o => o.ProductName == name);
        }
    }
}
