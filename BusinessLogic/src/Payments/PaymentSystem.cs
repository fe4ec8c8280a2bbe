/*
 * Ledger of the player's money. Earn and Pay each append a Payment stamped with the current game
 * date and move Player.Money by the same amount; Pay stores the value negated. GetReport
 * summarises a date range from this ledger.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Payments
{
    public class PaymentSystem
    {
        private readonly List<Payment> _payments;
        private readonly Player _player;
        private readonly TimeManager _timeManager;

        public PaymentSystem(Player player, TimeManager timeManager)
        {
            _player = player;
            // Without a time manager, one is created with ratio 3600 so that payments still get
            // dates.
            _timeManager = timeManager ?? new TimeManager(Constants.DefaultStartDate, 3600f);
            _payments = new List<Payment>();
        }

        public void Earn(decimal value, string category, string name)
        {
            var payment = new Payment(value, _timeManager.CurrentDateTime, category, name);
            _payments.Add(payment);
            _player.Money += value;
        }

        /// <summary>
        /// The range is half-open: from is inclusive, to is exclusive. Categories are sorted by
        /// key, each followed by a tab-indented breakdown sorted by name, and a final Profit line
        /// sums every payment in range. An empty range yields only the Profit line, preceded by a
        /// newline.
        /// </summary>
        public string GetReport(DateTime fromDateTime, DateTime toDateTime)
        {
            var payments = _payments
                .Where(p => p.Date >= fromDateTime && p.Date < toDateTime)
                .ToList();
            var groupedPayments = payments
                .GroupBy(p => p.Category)
                .OrderBy(g => g.Key);
            var result = "";
            foreach (var g in groupedPayments)
            {
                if (result.Length > 0)
                {
                    result += '\n';
                }

                var sum = g.Sum(p => p.Value);
                result += g.Key + ": " + WriteMoney(sum);
                foreach (var name in g.Select(p => p.Name).Distinct().OrderBy(n => n))
                {
                    var seriesSum = g.Where(p => p.Name == name).Sum(p => p.Value);
                    result += "\n\t" + name + ": " + WriteMoney(seriesSum);
                }
            }

            result += "\nProfit: " + WriteMoney(payments.Sum(p => p.Value));
            return result;
        }

        public void Pay(decimal value, string category, string name)
        {
            var payment = new Payment(-value, _timeManager.CurrentDateTime, category, name);
            _payments.Add(payment);
            _player.Money -= value;
        }

        /// <summary>
        /// Non-negative sums get an explicit plus sign. Negative sums carry their own minus from
        /// the N format, which follows the current culture.
        /// </summary>
        private string WriteMoney(decimal sum)
        {
            return (sum >= 0 ? "+" : "") + sum.ToString("N") + Names.Currency;
        }
    }
}
