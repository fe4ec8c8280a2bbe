/*
 * A workplace that processes sale orders one unit at a time. On a buying order, one unit is bought
 * from the Market into the Store. On a selling order, one unit is taken out of the Store when the
 * sale starts and sold to the Market when it completes. Update needs an Employee and pending
 * orders, turns DeltaTime into finished units through ProducionInfo, reports finished orders with
 * Say, and chooses the next order afresh after every unit. Stop clears all orders and returns any
 * reserved unit to the Store.
 */
using BusinessLogic.Orders;
using System;
using System.Linq;

namespace BusinessLogic
{
    public class SalesOffice : Observable, IWorkPlace
    {
        private readonly Market _market;
        private readonly Player _player;
        private readonly Store _store;
        private SaleOrder _currentOrder;
        public SalesOffice(Player player, Store store, Market market, IObserver observer = null) : base(observer)
        {
            _player = player;
            _store = store;
            _market = market;            
            OrdersKeeper = new SaleOrderKeeper();
            // The rate is one unit per 14400 DeltaTime units.
            ProducionInfo = new ProducionInfo(1 / Constants.DefaultTimeRatio);
            Price = 15m;
        }

        public SaleOrder CurrentOrder
        {
            get { return _currentOrder; }
            private set
            {
                // ProductChanged fires only when the order actually changes.
                if (_currentOrder == value)
                {
                    return;
                }
                _currentOrder = value;
                ProductChanged?.Invoke(this, null);
            }
        }
        public float CurrentProgress
        {
            get
            {
                return ProducionInfo.CurrentProgress;
            }
        }
        public Employee Employee { get; set; }
        public bool HasOrders
        {
            get
            {
                return !OrdersKeeper.AllExecuted;
            }
        }
        public SaleOrderKeeper OrdersKeeper { get; }
        public decimal Price { get; }
        public ProducionInfo ProducionInfo { get; }
        public EventHandler ProductChanged { get; set; }

        public void Stop()
        {
            OrdersKeeper.Orders.Clear();
            // Only a selling order has a unit reserved from the Store, so only that case puts one
            // back; a buying order pays nothing until a unit completes.
            if (ProducionInfo.CurrentProgress > 0 || CurrentOrder != null)
            {
                ProducionInfo.CurrentProgress = 0;
                if (CurrentOrder == null)
                {
                    return;
                }
                if (!CurrentOrder.Buying)
                {
                    _store.Save(new ProductSet(CurrentOrder.ProductName, 1));
                }
            }
            CurrentOrder = null;
        }

        public void Update(float deltaTime)
        {
            // With no pending orders, an active order is stopped, which also returns its reserved
            // unit.
            if (!HasOrders)
            {
                if (CurrentOrder != null)
                {
                    Stop();
                }
                return;
            }
            // Without an employee, nothing advances and the current progress is kept.
            if (Employee == null)
            {
                return;
            }
            if (CurrentOrder == null || CurrentOrder.Finished)
            {
                if (!StartNewSale())
                {
                    return;
                }
            }
            // Laboriousness defaults to 1, so the rate is ProducionInfo.ItemsPerSecond.
            var count = ProducionInfo.Update(deltaTime);
            for (; count > 0; count--)
            {
                var productSet = new ProductSet(CurrentOrder.ProductName, 1);
                if (CurrentOrder.Buying)
                {
                    // Market.Sell may return a set with Count 0 when money has run out; that set
                    // is still saved and passed to ReduceCount.
                    productSet = _market.Sell(_player, productSet);
                    _store.Save(productSet);
                }
                else
                {
                    _market.Buy(_player, productSet);
                }
                var order = OrdersKeeper.ReduceCount(productSet);
                if (order.Finished)
                {
                    Say(string.Format(LogMessages.OrderExecuted, order.InitialToString()));
                }
                // StartNewSale resets CurrentProgress to 0, so fractional progress left by
                // ProducionInfo.Update is dropped after each unit; later iterations serve
                // whichever order is chosen next.
                if (!StartNewSale())
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Takes the first order, in GetFixedBeforeInfinite order, that can go ahead now: a buying
        /// order when the player can pay the market's single-unit sell price, or a selling order
        /// when the Store holds at least one unit.
        /// </summary>
        private SaleOrder SelectOrder()
        {
            foreach (SaleOrder order in OrdersKeeper.GetFixedBeforeInfinite())
            {
                if (order.Buying)
                {
                    if (_market.GetSellPrice(order.ProductName) > _player.Money)
                    {
                        continue;
                    }
                    return order;
                }
                else
                {
                    if (_store.Count(order.ProductName) <= 0)
                    {
                        continue;
                    }
                    return order;
                }
            }
            return null;
        }

        private bool StartNewSale()
        {
            ProducionInfo.CurrentProgress = 0;
            CurrentOrder = SelectOrder();
            if (CurrentOrder == null)
            {
                return false;
            }
            if (!CurrentOrder.Buying)
            {
                // Reserves the unit up front, and Stop returns it if the sale is cancelled;
                // SelectOrder has already checked the count, so Store.Get does not throw here.
                _store.Get(new ProductSet(CurrentOrder.ProductName, 1));
            }
            return true;
        }
    }
}
