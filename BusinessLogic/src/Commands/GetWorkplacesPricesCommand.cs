/*
 * Builds a list of price entries for six workplaces, the sales office and five machines, pairing
 * each name with the market's current sell price.
 */
using System.Collections.Generic;
using BusinessLogic.Machines;

namespace BusinessLogic.Commands
{
    public class GetWorkplacesPricesCommand
    {
        private readonly Market _market;

        public GetWorkplacesPricesCommand(Market market)
        {
            _market = market;
        }

        /// <summary>
        /// The entries always come back in this fixed order, with a fresh list on each call.
        /// </summary>
        public List<WorkplacePriceInfo> Execute()
        {
            return new List<WorkplacePriceInfo>
            {
                GetPrice(Names.SalesOffice),
                GetPrice(Names.NailMachine),
                GetPrice(Names.PlasticMachine),
                GetPrice(Names.SawdustMachine),
                GetPrice(Names.ToiletPaperMachine),
                GetPrice(Names.WoodworkingMachine)
            };
        }

        /// <summary>
        /// The price is read from the market at call time, so a later call can return different
        /// prices.
        /// </summary>
        private WorkplacePriceInfo GetPrice(string name)
        {
            return new WorkplacePriceInfo(name, _market.GetSellPrice(name));
        }
    }
}
