/*
 * Builds the rule objects directly, without a game, and traces fixed numbers through them: the
 * clock's working hours and month change, its manual and forced stops, a credit's payment
 * schedule, the credit manager's month end, the merging of sale orders per product and the grouped
 * payment report. Each test asserts the exact dates, amounts and strings that come out.
 */
using System;
using System.Globalization;
using BusinessLogic;
using BusinessLogic.Credits;
using BusinessLogic.Orders;
using Xunit;

namespace Melranex.Tests
{
    /// <summary>
    /// The rules the jobs rest on: working time, credits, sale orders and the payment report.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void TimeCountsOnlyWeekdayWorkingHours()
        {
            // 1 January 1990 is a Monday; one second is one hour at this ratio.
            var time = new TimeManager(new DateTime(1990, 1, 1), 3600f);

            // Four hours from midnight land at noon, and one more hour lands at 14:00, so one hour
            // there is not counted; 3.5 more reach 17:30.
            time.Update(4f);
            Assert.Equal(new DateTime(1990, 1, 1, 12, 0, 0), time.CurrentDateTime);
            time.Update(1f);
            Assert.Equal(new DateTime(1990, 1, 1, 14, 0, 0), time.CurrentDateTime);
            time.Update(3.5f);
            Assert.Equal(new DateTime(1990, 1, 1, 17, 30, 0), time.CurrentDateTime);

            var friday = new TimeManager(new DateTime(1990, 1, 5, 17, 0, 0), 3600f);
            // An hour from Friday 17:00 ends the working week and carries over the weekend to
            // Monday 9:00.
            friday.Update(1f);
            Assert.Equal(new DateTime(1990, 1, 8, 9, 0, 0), friday.CurrentDateTime);
        }

        [Fact]
        public void NewMonthIsRaisedWhenTheFirstIsPassed()
        {
            var time = new TimeManager(new DateTime(1990, 1, 31, 17, 0, 0), 3600f);
            var raised = 0;
            time.NewMounth += (sender, args) => raised++;

            // The single hour from 17:00 on the 31st crosses into February, raising NewMounth once
            // and landing at 9:00 on the 1st.
            time.Update(1f);

            Assert.Equal(1, raised);
            Assert.Equal(new DateTime(1990, 2, 1, 9, 0, 0), time.CurrentDateTime);
        }

        [Fact]
        public void ManualAndForceStopsHoldTime()
        {
            var time = new TimeManager(new DateTime(1990, 1, 1, 9, 0, 0), 3600f);
            time.ManualStop();
            // Continue does not undo ManualStop: Update leaves the clock where it was and reports
            // a zero DeltaTime.
            time.Continue();
            time.Update(1f);
            Assert.False(time.Running);
            Assert.Equal(0f, time.DeltaTime);
            Assert.Equal(new DateTime(1990, 1, 1, 9, 0, 0), time.CurrentDateTime);

            // ManualShift toggles the manual stop off again.
            time.ManualShift();
            Assert.True(time.Running);

            time.ForceStop();
            // While force-stopped, toggling the manual state does not start the clock; after two
            // toggles the manual state is running, which ResumeForceStop then shows.
            time.ManualShift();
            time.ManualShift();
            Assert.False(time.Running);

            time.ResumeForceStop();
            Assert.True(time.Running);

            time.ManualStop();
            // ResumeForceStop does not lift a manual stop.
            time.ResumeForceStop();
            Assert.False(time.Running);
        }

        [Fact]
        public void CreditPaymentsReduceTheRestAndSpreadIt()
        {
            // 1000 at ratio 12 over 12 months gives 88.85 a month, and the rest is the twelve
            // payments together, 1066.19.
            var credit = new Credit(1000, 12, 12);
            Assert.Equal(88.85m, Math.Round(credit.MounthPayment, 2));
            Assert.Equal(1066.19m, Math.Round(credit.RestValue, 2));

            var rest = credit.RestValue - credit.MounthPayment;
            // A month's payment takes MounthPayment off the rest and one month off the count.
            credit.MakeMounthPayment();
            Assert.Equal(rest, credit.RestValue);
            Assert.Equal(11, credit.NumberOfMounth);

            // CalculateNewMounthPay only previews and leaves the rest alone; MakePayment then
            // applies the same result, the rest less 110 spread over the 11 months left.
            Assert.Equal((rest - 110) / 11, credit.CalculateNewMounthPay(110));
            Assert.Equal(rest, credit.RestValue);
            credit.MakePayment(110);
            Assert.Equal((rest - 110) / 11, credit.MounthPayment);
        }

        [Fact]
        public void CreditPaidOffAtMonthEndIsRemoved()
        {
            // Player(0) starts empty; the asserted 200 shows both credits of 100 are paid into its
            // money when added.
            var player = new Player(0);
            var manager = new CreditManager(player.PaymentSystem);
            var shortCredit = new Credit(100, 12, 1);
            var longCredit = new Credit(100, 12, 2);
            manager.AddCredit(shortCredit);
            manager.AddCredit(longCredit);
            var changed = 0;
            manager.CreditsChanged += (sender, args) => changed++;

            // Month end charges both monthly payments, drops the one-month credit now paid off and
            // raises CreditsChanged once.
            manager.OnEndOfMounth();

            Assert.Equal(new[] { longCredit }, manager.Credits);
            Assert.Equal(1, changed);
            Assert.Equal(200m - shortCredit.MounthPayment - longCredit.MounthPayment, player.Money);
        }

        [Fact]
        public void SaleOrdersOfTheOppositeDirectionOffsetEachOther()
        {
            var keeper = new SaleOrderKeeper();
            // Sells of 5 and 2 merge into 7, and a buy of 3 offsets them to a sell of 4, all in
            // one order.
            keeper.AddFixedSell(Names.Nail, 5);
            keeper.AddFixedSell(Names.Nail, 2);
            keeper.AddFixedBuy(Names.Nail, 3);
            var order = (SaleOrder)Assert.Single(keeper.Orders);
            Assert.False(order.Buying);
            Assert.Equal(4, order.Count);

            // A buy of 7 against the sell of 4 flips the same order to a buy of 3.
            keeper.AddFixedBuy(Names.Nail, 7);
            Assert.True(order.Buying);
            Assert.Equal(3, order.Count);

            // An infinite sell turns the order to selling; a fixed buy of 1 against it leaves it
            // selling, still as the only order.
            keeper.AddInfiniteSell(Names.Nail);
            Assert.True(order.Infinite);
            Assert.False(order.Buying);
            keeper.AddFixedBuy(Names.Nail, 1);
            Assert.False(order.Buying);
            Assert.Single(keeper.Orders);
        }

        [Fact]
        public void ReportGroupsPaymentsOfTheRange()
        {
            // Invariant culture fixes the decimal point in the formatted amounts.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var time = new TimeManager(new DateTime(1990, 1, 1, 9, 0, 0), 3600f);
            var player = new Player(0, time);
            var payments = player.PaymentSystem;
            payments.Earn(100, Names.ProductionSell, Names.Nail);
            payments.Pay(30, Names.MaterialsBuy, Names.Iron);
            payments.Earn(50, Names.ProductionSell, Names.Nail);
            payments.Pay(5, Names.MaterialsBuy, Names.Wood);
            time.Update(1f);
            // This 1000 is paid an hour later, at the range's end, and is left out of the report.
            payments.Pay(1000, Names.Building, Names.NewHouse);

            var report = payments.GetReport(new DateTime(1990, 1, 1, 9, 0, 0), time.CurrentDateTime);

            // Amounts are summed per category and per product, and profit is 150 - 35 = 115.
            Assert.Equal(
                "Production sell: +150.00$\n\tNail: +150.00$\n" +
                "Purchase of materials: -35.00$\n\tIron: -30.00$\n\tWood: -5.00$\n" +
                "Profit: +115.00$",
                report);
            // A range with no payments gives only the zero profit line, still after a newline.
            Assert.Equal("\nProfit: +0.00$", payments.GetReport(time.CurrentDateTime.AddHours(1), DateTime.MaxValue));
        }
    }
}
