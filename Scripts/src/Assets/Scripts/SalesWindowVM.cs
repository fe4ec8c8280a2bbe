/*
 * Shows one sales office in a window. The current-orders list is rebuilt from the office's orders
 * keeper right away and again on each of its Changed events. The market list gets one item for
 * each entry the market-prices command returns, and each item is bound to the same keeper.
 */
using System;
using Assets.Scripts.Guild;
using BusinessLogic;
using BusinessLogic.Commands;
using BusinessLogic.Orders;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Sales office window: the list of current orders and the market's products to order.
    /// </summary>
    public class SalesWindowVM : MonoBehaviour
    {
        private SalesOffice _salesOffice;

        public void Initialize(SalesOffice salesOffice, GetMarketPricesCommand getMarketPricesCommand)
        {
            // Initialize can run again for another office, so the old handler is dropped to keep
            // that office's changes from redrawing this window.
            if (_salesOffice != null)
            {
                _salesOffice.OrdersKeeper.Changed -= OrdersKeeperChanged;
            }

            _salesOffice = salesOffice;
            RefreshOrders();
            _salesOffice.OrdersKeeper.Changed += OrdersKeeperChanged;

            var marketList = Utils.FindDeepChild(transform, "MarketList").GetComponent<ListController>();
            marketList.Clear();
            foreach (var marketGlass in getMarketPricesCommand.Execute())
            {
                var marketItem = marketList.AddItem().GetComponent<MarketItemVM>();
                marketItem.Initialize(marketGlass, _salesOffice.OrdersKeeper);
            }
            marketList.UpdateLayout();
        }

        private void OrdersKeeperChanged(object sender, EventArgs args)
        {
            RefreshOrders();
        }

        private void RefreshOrders()
        {
            var currentOrdersList = Utils.FindDeepChild(transform, "CurrentOrdersList").GetComponent<ListController>();
            currentOrdersList.Clear();
            // The explicit SaleOrder type in the foreach casts each entry, so an entry of any
            // other type would throw InvalidCastException.
            foreach (SaleOrder order in _salesOffice.OrdersKeeper.GetFixedBeforeInfinite())
            {
                var orderItem = currentOrdersList.AddItem().GetComponent<SaleOrderVM>();
                orderItem.Initialize(order);
            }
            currentOrdersList.UpdateLayout();
        }
    }
}
