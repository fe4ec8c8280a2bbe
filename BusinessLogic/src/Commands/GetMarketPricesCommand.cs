/*
 * Collects the market's price data for a fixed set of goods into a new list on each call.
 */
using System.Collections.Generic;
using BusinessLogic.Prices;

namespace BusinessLogic.Commands
{
    public class GetMarketPricesCommand
    {
        private readonly Market _market;

        public GetMarketPricesCommand(Market market)
        {
            _market = market;
        }

        public List<MarketGlass> Execute()
        {
            // The twelve goods always come in this order, from Nail to Pallet, so any caller that
            // relies on positions must keep in step with it.
            return new List<MarketGlass>
            {
                _market.GetMarketGlass(Names.Nail),
                _market.GetMarketGlass(Names.Iron),
                _market.GetMarketGlass(Names.Wood),
                _market.GetMarketGlass(Names.Board),
                _market.GetMarketGlass(Names.Cellulose),
                _market.GetMarketGlass(Names.DisposableTableware),
                _market.GetMarketGlass(Names.Furniture),
                _market.GetMarketGlass(Names.Plastic),
                _market.GetMarketGlass(Names.ToiletPaper),
                _market.GetMarketGlass(Names.Tools),
                _market.GetMarketGlass(Names.Toys),
                _market.GetMarketGlass(Names.Pallet)
            };
        }
    }
}
