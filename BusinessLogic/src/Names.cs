/*
 * Gives one spelling for each product, workplace and payment category; Market finds a glass with
 * == on ProductName, so a lookup throws MelranexException unless the casing and spaces match
 * exactly.
 */
namespace BusinessLogic
{
    /// <summary>
    /// The strings double as market glass keys, recipe keys and payment labels, so renaming one
    /// breaks lookups.
    /// </summary>
    public static class Names
    {
        public static string Building = "Building";
        public static string NewHouse = "New house";
        public static string RebuildHouse = "Rebuild house";
        public static string Credits = "Payments of credits";
        public static string NewCredit = "New credit";
        public static string Currency = "$";
        public static string Cellulose = "Cellulose";
        /// <summary>
        /// Market.Buy for a player passes this label to Earn, while Market.Sell passes MaterialsBuy
        /// to Pay, each with the product name as the detail.
        /// </summary>
        public static string ProductionSell = "Production sell";
        public static string MaterialsBuy = "Purchase of materials";
        public static string Coal = "Coal";
        /// <summary>
        /// SellWorkplace pays under this label, and the same workplace name both prices the
        /// single-unit glass and is passed to WorkplaceFactory.Create.
        /// </summary>
        public static string WorkplaceBuy = "Purchase of workplaces";
        public static string Hire = "Hire";
        public static string Salary = "Salary";
        public static string Empoloyes = "Empoloyes";
        public static string ToiletPaper = "Toilet paper";
        public static string Glass = "Glass";
        public static string DisposableTableware = "Disposable tableware";
        public static string Plastic = "Plastic";
        public static string BuyRecipe = "Buy recipe";
        public static string Iron = "Iron";
        public static string Wood = "Wood";
        public static string Board = "Board";
        public static string Pallet = "Pallet";
        public static string Nail = "Nail";
        public static string Furniture = "Furniture";
        public static string Tools = "Tools";
        public static string Toys = "Toys";

        /// <summary>
        /// Workplace names: the market's glasses for them and WorkplaceFactory's cases use these.
        /// </summary>
        public const string NailMachine = "Nail machine";
        /// <summary>
        /// These are const, which C# requires for switch case labels; the mixed casing, such as
        /// "Plastic Machine" beside "Nail machine", is part of the key.
        /// </summary>
        public const string PlasticMachine = "Plastic Machine";
        public const string SalesOffice = "SalesOffice";
        public const string SawdustMachine = "Sawdust Machine";
        public const string ToiletPaperMachine = "Toilet paper Machine";
        public const string WoodworkingMachine = "Woodworking machine";
    }
}
