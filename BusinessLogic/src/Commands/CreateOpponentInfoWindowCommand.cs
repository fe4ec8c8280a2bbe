/*
 * Keeps the time manager and notifier passed at construction, but Execute has an empty body, so
 * calling it changes nothing.
 */
using BusinessLogic.Notifications;

namespace BusinessLogic.Commands
{
    public class CreateOpponentInfoWindowCommand
    {
        private readonly Notifier _notifier;
        private readonly TimeManager _timeManager;

        public CreateOpponentInfoWindowCommand(TimeManager timeManager, Notifier notifier)
        {
            _timeManager = timeManager;
            _notifier = notifier;
        }

        public void Execute()
        {
        }
    }
}
