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
        /// Names must match the market's workplace names exactly, including case and spacing.
        /// </summary>
        public List<WorkplacePriceInfo> Execute()
        {
            return new List<WorkplacePriceInfo>
            {
                GetPrice("SalesOffice"),
                GetPrice("Nail machine"),
                GetPrice("Plastic Machine"),
                GetPrice("Sawdust Machine"),
                GetPrice("Toilet paper Machine"),
                GetPrice("Woodworking machine")
            };
        }

        private WorkplacePriceInfo GetPrice(string name)
        {
            return new WorkplacePriceInfo(name, _market.GetSellPrice(name));
        }
    }
}
