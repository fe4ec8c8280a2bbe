/*
 * Drives the game's jobs end to end through the Game helper. Each test starts either a fresh game
 * or one from Game.Playing, acts through the Commander's commands or the Player, advances the
 * clock with Manager.Update, and checks money, store counts, rooms and raised events. Update
 * without an argument is used where no time may pass, and Update with seconds where work has to
 * progress. Several tests reuse prices found in others, such as the 53 that a three-by-two house
 * costs.
 */
using System;
using System.Linq;
using BusinessLogic;
using BusinessLogic.Machines;
using BusinessLogic.Notifications;
using BusinessLogic.Opponents;
using Xunit;

namespace Melranex.Tests
{
    /// <summary>
    /// One test per job of the rules, through the objects GameStateManager hands out.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartBeginsOnFirstJanuary1990WithNoMoneyAndSixRivals()
        {
            var game = new Game();

            Assert.Equal(new DateTime(1990, 1, 1), game.Info.TimeManager.CurrentDateTime);
            Assert.Equal(0m, game.Player.Money);
            Assert.Null(game.Player.House);
            Assert.Equal(6, game.Info.Opponents.Length);
            // Each rival's starting 100 is the base that RivalsTradeAndKeepTheirMonthProfit
            // measures profit against.
            Assert.All(game.Info.Opponents, o => Assert.Equal(100m, o.Money));
        }

        [Fact]
        public void FirstCreditRaisesCreditTakenOnce()
        {
            var game = new Game();
            var raised = 0;
            game.Manager.CreditTaken += (sender, args) => raised++;
            // No credit has been taken yet, so this first Update must raise nothing; the event is
            // tied to the credit, not to the first frame.
            game.Manager.Update();
            Assert.Equal(0, raised);

            game.TakeCredit(1000);
            game.Manager.Update();
            // A second Update after the credit shows the event is raised once, not on every frame
            // while a credit exists.
            game.Manager.Update();

            Assert.Equal(1, raised);
            Assert.Equal(1000m, game.Player.Money);
        }

        [Fact]
        public void HouseIsBuiltOnlyWithMoneyForItAndRaisesHouseBuilt()
        {
            var game = new Game();
            var built = 0;
            game.Manager.HouseBuilt += (sender, args) => built++;
            game.TakeCredit(50);
            game.Manager.Update();

            // With 50 the 3-by-2 house cannot be afforded, so Execute returns null and nothing is
            // charged.
            Assert.Null(game.Commander.BuildHouseCommand.Execute(3, 2));
            game.Manager.Update();
            Assert.Equal(0, built);
            Assert.Equal(50m, game.Player.Money);

            // Ten more make 60; the house then takes 53 and leaves 7, and its 3 by 2 rooms give 6.
            game.TakeCredit(10);
            var house = game.Commander.BuildHouseCommand.Execute(3, 2);
            game.Manager.Update();

            Assert.Equal(1, built);
            Assert.Equal(6, house.GetRooms().Count);
            Assert.Equal(7m, game.Player.Money);
            // The house's store and the workplace factory's _store are one object, so both see the
            // same stock.
            Assert.Same(house.Store, WorkplaceFactory._store);
        }

        [Fact]
        public void AddingFloorsPaysForTheNewFloorsOnly()
        {
            // The final zero balance after the 90 rebuild shows 90 is left once Playing(143) has
            // paid for its 2-floor house.
            var game = Game.Playing(143);
            var house = game.Player.House;
            var rebuild = game.Commander.ReBuildHouseCommand;

            // Adding three floors costs more than the 90 left, so CanExecute is false and Execute
            // returns null with the height untouched.
            Assert.False(rebuild.CanExecute(3));
            Assert.Null(rebuild.Execute(3));
            Assert.Equal(2, house.Height);

            // Two floors cost exactly 90: the same house object comes back, 4 floors of 3 rooms,
            // and the charge has its own line in the payment report.
            Assert.Same(house, rebuild.Execute(2));
            Assert.Equal(4, house.Height);
            Assert.Equal(12, house.GetRooms().Count);
            Assert.Equal(0m, game.Player.Money);
            Assert.Contains("Rebuild house: -90", game.Player.PaymentSystem.GetReport(DateTime.MinValue, DateTime.MaxValue));
        }

        [Fact]
        public void WorkplaceIsBoughtAtItsPriceAndRemoved()
        {
            // 110 covers the 53 house and the 55 nail machine, leaving 2.
            var game = Game.Playing(110);
            var room = game.Room(0);
            var prices = game.Commander.GetWorkplacesPricesCommand.Execute();
            Assert.Equal(55m, prices.Single(p => p.Name == Names.NailMachine).Price);

            game.Commander.BuyWorkplaceCommand.Execute(Names.NailMachine, room);

            // A newly bought nail machine already holds the nail recipe.
            var machine = Assert.IsType<Machine>(room.WorkPlace);
            Assert.Contains(machine.Recipes, r => r.ResultProductSet.ProductName == Names.Nail);
            Assert.Equal(110m - 53 - 55, game.Player.Money);

            game.Commander.RemoveWorkplaceCommand.Execute(room);
            Assert.Null(room.WorkPlace);
        }

        [Fact]
        public void BuyingAWorkplaceWithoutTheMoneyLeavesTheRoomEmpty()
        {
            // 100 less the 53 house leaves 47, below the plastic machine's price, so the purchase
            // places nothing and charges nothing.
            var game = Game.Playing(100);
            var room = game.Room(0);

            game.Commander.BuyWorkplaceCommand.Execute(Names.PlasticMachine, room);

            Assert.Null(room.WorkPlace);
            Assert.Equal(47m, game.Player.Money);
        }

        [Fact]
        public void HiredEmployeeWorksInTheRoomUntilFired()
        {
            var game = Game.Playing();
            var room = game.Room(0);
            game.Commander.BuyWorkplaceCommand.Execute(Names.SalesOffice, room);
            var money = game.Player.Money;

            // Hiring charges HirePrice and links the same employee to both the room and its
            // workplace.
            game.Commander.HireCommand.Execute(room);

            Assert.NotNull(room.Employee);
            Assert.Same(room.Employee, room.WorkPlace.Employee);
            Assert.Equal(money - Constants.HirePrice, game.Player.Money);
            // The room already has an employee, so a second hire is refused.
            Assert.False(game.Commander.HireCommand.CanExecute(room));

            // Firing clears both links.
            game.Commander.FireCommand.Execute(room);
            Assert.Null(room.Employee);
            Assert.Null(room.WorkPlace.Employee);
        }

        [Fact]
        public void MachineProducesTheOrderFromStoredIngredients()
        {
            var game = Game.Playing();
            var store = game.Player.House.Store;
            var machine = (Machine)game.Staffed(Names.NailMachine);
            store.Save(new ProductSet(Names.Iron, 1));

            machine.OrdersKeeper.AddOrder(Names.Nail, 10);
            // A line stopped for a frame keeps its progress.
            machine.ProducionInfo.ItemsPerSecond = 0;
            // A zero rate over a whole second adds no progress, but must not reset the run either.
            game.Manager.Update(1f);
            machine.ProducionInfo.ItemsPerSecond = 0.5f;
            // At 0.5 per second the 1 and 1.5 second frames give the run the time it needs; the
            // finished order is then removed.
            game.Manager.Update(1f);
            game.Manager.Update(1.5f);

            Assert.Equal(10, store.Count(Names.Nail));
            Assert.Equal(0, store.Count(Names.Iron));
            Assert.Empty(machine.OrdersKeeper.Orders);

            // Work started while time stands still has taken its iron; removing the machine
            // gives it back.
            store.Save(new ProductSet(Names.Iron, 1));
            machine.OrdersKeeper.AddOrder(Names.Nail, 10);
            // No time passes here, yet starting the run takes the iron from the store at once.
            game.Manager.Update();
            Assert.Equal(0, store.Count(Names.Iron));
            // Removing the machine while its run is open puts the taken iron back.
            game.Commander.RemoveWorkplaceCommand.Execute(game.Room(0));
            Assert.Equal(1, store.Count(Names.Iron));
        }

        [Fact]
        public void SalesOfficeBuysIntoTheStoreAndSellsFromIt()
        {
            var game = Game.Playing();
            var store = game.Player.House.Store;
            var office = (SalesOffice)game.Staffed(Names.SalesOffice);
            var money = game.Player.Money;
            // GetSellPrice is what the player pays per unit when buying, so two units take more
            // than money - price.
            var price = game.Info.Market.GetSellPrice(Names.Iron);

            office.OrdersKeeper.AddFixedBuy(Names.Iron, 2);
            // 2.5 seconds are enough for both units to arrive in the store.
            game.Manager.Update(2.5f);

            Assert.Equal(2, store.Count(Names.Iron));
            Assert.True(game.Player.Money < money - price);

            money = game.Player.Money;
            office.OrdersKeeper.AddFixedSell(Names.Iron, 1);
            // Selling one unit takes it out of the store and brings money in; with both orders
            // done the list is empty.
            game.Manager.Update(1.5f);

            Assert.Equal(1, store.Count(Names.Iron));
            Assert.True(game.Player.Money > money);
            Assert.Empty(office.OrdersKeeper.Orders);

            // A unit taken for a sale started while time stands still goes back when the office
            // is removed.
            office.OrdersKeeper.AddFixedSell(Names.Iron, 1);
            // No time passes, yet the unit for the sale is already gone from the store.
            game.Manager.Update();
            Assert.Equal(0, store.Count(Names.Iron));
            game.Commander.RemoveWorkplaceCommand.Execute(game.Room(0));
            Assert.Equal(1, store.Count(Names.Iron));
        }

        [Fact]
        public void SalesOfficeStoresNothingItCouldNotPayFor()
        {
            var game = Game.Playing();
            var office = (SalesOffice)game.Staffed(Names.SalesOffice);
            office.OrdersKeeper.AddFixedBuy(Names.Iron, 1);
            // Half a second starts the purchase of one unit.
            game.Manager.Update(0.5f);

            // Paying all but 1 leaves too little for the iron when the next 0.6 seconds finish the
            // purchase.
            game.Player.PaymentSystem.Pay(game.Player.Money - 1, Names.Building, Names.NewHouse);
            game.Manager.Update(0.6f);

            // Nothing is stored, the 1 left is not spent, and the order still asks for its one
            // unit.
            Assert.Equal(0, game.Player.House.Store.Count(Names.Iron));
            Assert.Equal(1m, game.Player.Money);
            Assert.Equal(1, office.OrdersKeeper.Orders.Single().Count);
        }

        [Fact]
        public void BoughtRecipeGoesToPlacedAndFutureMachinesOfItsKind()
        {
            var game = Game.Playing();
            // This machine is placed before the recipe is bought, the second one after.
            game.Commander.BuyWorkplaceCommand.Execute(Names.WoodworkingMachine, game.Room(0));

            game.Commander.BuyRecipeCommand.Execute(Names.Pallet);
            game.Commander.BuyWorkplaceCommand.Execute(Names.WoodworkingMachine, game.Room(1));

            // The recipe reaches both machines and leaves the recipe market; the money assert
            // reads the charges as the 53 house, two machines at 110 and the recipe at 15.
            Assert.Contains(((Machine)game.Room(0).WorkPlace).Recipes, r => r.ResultProductSet.ProductName == Names.Pallet);
            Assert.Contains(((Machine)game.Room(1).WorkPlace).Recipes, r => r.ResultProductSet.ProductName == Names.Pallet);
            Assert.DoesNotContain(game.Commander.GetRecipeMarketPositionsCommand.Execute(),
                p => p.Recipe.ResultProductSet.ProductName == Names.Pallet);
            Assert.Equal(1000m - 53 - 110 - 15 - 110, game.Player.Money);
        }

        [Fact]
        public void CreditIsPaidEarlyAndClosed()
        {
            var game = Game.Playing();
            // Playing already holds one credit, as MonthEndPaysSalariesAndCreditsAndReports shows;
            // TakeCredit adds a second of 100.
            var credit = game.TakeCredit(100);
            var changed = 0;
            game.Info.CreditManager.CreditsChanged += (sender, args) => changed++;
            var rest = credit.RestValue;

            // No month is paid yet, so 12 payments starting January 1990 end in December 1990.
            Assert.Equal("December 1990", game.Commander.CalculateCreditEndDateCommand.Execute(credit));
            // Paying more than the rest is refused.
            Assert.False(game.Commander.ExtraPayCreditCommand.CanExecute(credit, rest + 1));
            game.Commander.ExtraPayCreditCommand.Execute(credit, 50);
            Assert.Equal(rest - 50, credit.RestValue);
            // The rest left after the extra 50 is spread over the same 12 months, so only the
            // monthly payment shrinks.
            Assert.Equal((rest - 50) / 12, credit.MounthPayment);

            var money = game.Player.Money;
            // Closing pays the whole remaining rest at once, drops the credit from the list and
            // raises CreditsChanged once.
            game.Commander.CloseCreditCommand.Execute(credit);

            Assert.DoesNotContain(credit, game.Info.CreditManager.Credits);
            Assert.Equal(money - (rest - 50), game.Player.Money);
            Assert.Equal(1, changed);
        }

        [Fact]
        public void RivalsTradeAndKeepTheirMonthProfit()
        {
            var game = Game.Playing();

            // RunToNextMonth returns each rival's money after the month turns, in the order of
            // Info.Opponents.
            var money = game.RunToNextMonth();

            for (var i = 0; i < money.Length; i++)
            {
                Assert.NotEqual(100m, money[i]);
                // A rival's month profit is its money less the starting 100.
                Assert.Equal(money[i] - 100, game.Info.Opponents[i].PrevMounthProfit);
            }

            // For each unit sold a rival buys the raw materials of one unit: 1 Iron makes 10
            // Nails, and 1 Wood makes 4 Cellulose, of which 1 makes 5 Toilet paper.
            var time = new TimeManager(Constants.DefaultStartDate, Constants.SecondsAtMounts);
            var market = new Market(time);
            var nailRival = new Opponent("Nails", market, time, 100, Names.Nail, 1);
            var paperRival = new Opponent("Paper", market, time, 100, Names.ToiletPaper, 1);
            // For one unit sold at the market's buy price, the nail rival pays for 0.1 iron and
            // the paper rival for 0.05 wood, since 1 wood gives 4 times 5, so 20, units of toilet
            // paper.
            var nailMoney = 100 + market.GetBuyPrice(Names.Nail) - 0.1m * market.GetSellPrice(Names.Iron);
            var paperMoney = 100 + market.GetBuyPrice(Names.ToiletPaper) - 0.05m * market.GetSellPrice(Names.Wood);
            // One Update after 1.5 seconds at the month ratio gives each rival exactly the single
            // trade the sums expect.
            time.Update(1.5f);
            nailRival.Update();
            paperRival.Update();

            Assert.Equal(nailMoney, nailRival.Money);
            Assert.Equal(paperMoney, paperRival.Money);
        }

        [Fact]
        public void MonthEndPaysSalariesAndCreditsAndReports()
        {
            var game = Game.Playing();
            // One hire makes a salary due at the month's end.
            game.Commander.HireCommand.Execute(game.Room(0));
            var credit = game.Info.CreditManager.Credits.Single();
            Notification report = null;
            game.Info.Notifier.NotificationAppend += (sender, notification) => report = notification;
            var money = game.Player.Money;

            game.RunToNextMonth();

            // The month's end takes one MounthSalary and one credit payment, and the credit is
            // left with 11 months.
            Assert.Equal(money - Constants.MounthSalary - credit.MounthPayment, game.Player.Money);
            Assert.Equal(11, credit.NumberOfMounth);
            // The handler keeps the last notification appended, which is the month report with its
            // profit line.
            Assert.Equal("Mounth report", report.Name);
            Assert.Contains("Profit", report.Text);
        }

        [Fact]
        public void MoneyBelowZeroStopsTimeUntilACreditIsTaken()
        {
            var game = Game.Playing();
            var less = 0;
            var above = 0;
            game.Manager.LessZeroMoney += (sender, args) => less++;
            game.Manager.AboveZeroMoney += (sender, args) => above++;
            // Paying 10 more than the player holds puts the balance at -10.
            game.Player.PaymentSystem.Pay(game.Player.Money + 10, Names.Building, Names.NewHouse);

            // The first frame with negative money raises LessZeroMoney and stops the clock.
            game.Manager.Update(1f);
            var stoppedAt = game.Info.TimeManager.CurrentDateTime;
            // The last open window closing does not resume time either.
            game.Info.TimeManager.Continue();
            game.Manager.Update(1f);

            // LessZeroMoney is raised once over both frames, and the date has not moved since the
            // stop.
            Assert.Equal(1, less);
            Assert.False(game.Info.TimeManager.Running);
            Assert.Equal(stoppedAt, game.Info.TimeManager.CurrentDateTime);

            // A credit of 100 lifts the balance to 90; the next frame raises AboveZeroMoney once
            // and lets time run again.
            game.TakeCredit(100);
            game.Manager.Update(1f);

            Assert.Equal(1, above);
            Assert.True(game.Info.TimeManager.Running);
        }

        [Fact]
        public void BankruptRivalRaisesWin()
        {
            var game = Game.Playing();
            var won = 0;
            game.Manager.Win += (sender, args) => won++;
            // No rival is bankrupt yet, so this Update raises nothing.
            game.Manager.Update();
            Assert.Equal(0, won);

            // One rival below zero money is enough for Win on the next Update.
            game.Info.Opponents[2].Money = -1;
            game.Manager.Update();

            Assert.Equal(1, won);
        }
    }
}
