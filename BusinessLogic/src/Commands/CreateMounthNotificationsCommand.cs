/*
 * Hooks a monthly report into the time manager: on each NewMounth event it asks the payment system
 * for a report and adds it to the notifier under the title "Mounth report".
 */
using BusinessLogic.Notifications;
using BusinessLogic.Payments;

namespace BusinessLogic.Commands
{
    public class CreateMounthNotificationsCommand
    {
        private readonly Notifier _notifier;
        private readonly PaymentSystem _paymentSystem;
        private readonly TimeManager _timeManager;

        public CreateMounthNotificationsCommand(TimeManager timeManager, PaymentSystem paymentSystem,
            Notifier notifier)
        {
            _timeManager = timeManager;
            _paymentSystem = paymentSystem;
            _notifier = notifier;
        }

        public void Execute()
        {
            // Execute only subscribes, and each call attaches one more handler. The time is read
            // when the event fires, so each report covers the month up to the new current time.
            _timeManager.NewMounth += (sender, args) =>
            {
                var report = _paymentSystem.GetReport(_timeManager.CurrentDateTime.AddMonths(-1), _timeManager.CurrentDateTime);
                _notifier.Add("Mounth report", report);
            };
        }
    }
}
