/*
 * Simulates a commodity market with one MarketGlass per tradable name, each created in the
 * constructor. Names are from the market's side: Buy adds goods to a glass and credits the seller,
 * Sell removes goods and charges the buyer, and SellWorkplace charges for a new workplace built by
 * WorkplaceFactory. Player trades go through PaymentSystem, while opponent trades change Money
 * directly. Update lets each glass change using TimeManager.DeltaTime, and does nothing if no
 * TimeManager was passed.
 */
using BusinessLogic.Auxiliary;
using BusinessLogic.Opponents;
using BusinessLogic.Prices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic
{
    public class Market
    {
        private TimeManager _timeManager;
        public Market(TimeManager timeManager = null)
        {
            _timeManager = timeManager;
            MarketGlasses = new List<MarketGlass>();
            // The arguments are name, minimum price, maximum price, maximum quantity and change
            // per month; machines and the sales office have one fixed price and a cap of 1.
            AddMarketGlass(Names.Iron, 0.2m, 20, 1000, 100);
            AddMarketGlass(Names.Wood, 0.2m, 20, 1000, 40);
            AddMarketGlass(Names.Board, 0.5m, 5, 200, -30);
            AddMarketGlass(Names.Pallet, 15m, 80, 100, -15);
            AddMarketGlass(Names.Nail, 0.1m, 2.5m, 10000, -200);
            AddMarketGlass(Names.Cellulose, 0.5m, 8, 300, 30);
            AddMarketGlass(Names.Plastic, 0.1m, 2, 1000, 50);
            AddMarketGlass(Names.Furniture, 5m, 100, 100, -10);
            AddMarketGlass(Names.Tools, 3m, 25, 100, -20);
            AddMarketGlass(Names.Toys, 3m, 10, 100, -20);
            AddMarketGlass(Names.ToiletPaper, 0.2m, 2, 5000, -100);
            AddMarketGlass(Names.DisposableTableware, 0.05m, 0.8m , 10000, -2000);
            AddMarketGlass(Names.ToiletPaperMachine, 120, 120, 1, 0);
            AddMarketGlass(Names.SawdustMachine, 80, 80, 1, 0);
            AddMarketGlass(Names.PlasticMachine, 150, 150, 1, 0);
            AddMarketGlass(Names.NailMachine, 50, 50, 1, 0);            
            AddMarketGlass(Names.WoodworkingMachine, 100, 100, 1, 0);
			AddMarketGlass(Names.SalesOffice, 40, 40, 1, 0);
        }

        public List<MarketGlass> MarketGlasses { get; }

        public void Buy(Player player, ProductSet productSet)
        {
            // The unit price is read before AddQuantity, so the whole batch is paid at the price
            // from before the sale.
            var price = GetBuyPrice(productSet.ProductName) * productSet.Count;
            GetMarketGlass(productSet.ProductName).AddQuantity(productSet.Count);
            player.PaymentSystem.Earn(price, Names.ProductionSell, productSet.ProductName);
        }

        /// <summary>
        /// Unlike the player overload, this makes no PaymentSystem entry; Money is changed
        /// directly.
        /// </summary>
        public void Buy(Opponent opponent, string productName, decimal count)
        {
            var price = GetBuyPrice(productName) * count;
            GetMarketGlass(productName).AddQuantity(count);
            opponent.Money += price;
        }

        public decimal GetBuyPrice(string productName)
        {
            return GetMarketGlass(productName).GetBuyPrice();
        }

        /// <summary>
        /// Searches linearly by exact name; an unknown name throws MelranexException instead of
        /// returning null.
        /// </summary>
        public MarketGlass GetMarketGlass(string productName)
        {
            var marketGlass = MarketGlasses.FirstOrDefault(p => p.ProductName == productName);
            if (marketGlass == null)
            {
                throw new MelranexException("Не удалось найти на рынке товар: " + productName);
            }
            return marketGlass;
        }
        public decimal GetSellPrice(string productName)
        {
            return GetMarketGlass(productName).GetSellPrice();
        }

        public ProductSet Sell(Player player, ProductSet productSet)
        {
            // If the player cannot cover the total, nothing changes and a set with Count 0 is
            // returned, which SalesOffice passes straight to Store.Save.
            var price = MarketHelper.CountTotalSellPrice(this, productSet.ProductName, productSet.Count);
            if (player.Money < price)
            {
                return new ProductSet(productSet.ProductName, 0);
            }
            GetMarketGlass(productSet.ProductName).AddQuantity(-productSet.Count);
            player.PaymentSystem.Pay(price, Names.MaterialsBuy, productSet.ProductName);
            return productSet;
        }

        public void Sell(Opponent opponent, string productName, decimal count)
        {
            // There is no money check here, so the opponent's Money may go below zero.
            var price = MarketHelper.CountTotalSellPrice(this, productName, count);            
            GetMarketGlass(productName).AddQuantity(-count);
            opponent.Money -= price;
        }

        /// <summary>
        /// Returns null when the player cannot pay; no glass quantity is changed for workplaces.
        /// </summary>
        public IWorkPlace SellWorkplace(Player player, string workplaceName)
        {
            var price = MarketHelper.CountTotalSellPrice(this, workplaceName, 1);
            if (player.Money < price)
            {
                return null;
            }
            player.PaymentSystem.Pay(price, Names.WorkplaceBuy, workplaceName);
            return WorkplaceFactory.Create(workplaceName);
        }

        private void AddMarketGlass(string productName, decimal minPrice, decimal maxPrice, int maxQuantity, int incomeAtMounth)
        {
            // Monthly change becomes a per-second rate: 100 / 619200 is about 0.00016; the int /
            // float division yields a float before the decimal cast.
            MarketGlasses.Add(new MarketGlass(productName, minPrice, maxPrice, maxQuantity, (decimal)(incomeAtMounth / Constants.SecondsAtMounts)));
        }

        public void Update()
        {
            if(_timeManager != null)
            {
                // DeltaTime is zero while the TimeManager is stopped.
                MarketGlasses.ForEach(g => g.Update(_timeManager.DeltaTime));
            }
        }
    }
}
