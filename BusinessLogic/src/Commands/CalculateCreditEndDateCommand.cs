/*
 * Formats the month and year in which a credit ends, counted from the time manager's current date.
 */
using System.Globalization;
using BusinessLogic.Credits;

namespace BusinessLogic.Commands
{
    public class CalculateCreditEndDateCommand
    {
        private readonly TimeManager _timeManager;

        public CalculateCreditEndDateCommand(TimeManager timeManager)
        {
            _timeManager = timeManager;
        }

        public string Execute(Credit credit)
        {
            // The current month counts as the first one, so a 3-month credit ends two months from
            // now and a 1-month credit ends in the current month.
            var endDate = _timeManager.CurrentDateTime.AddMonths(credit.NumberOfMounth - 1);
            return endDate.ToString("MMMM yyyy", CultureInfo.InvariantCulture);
        }
    }
}
