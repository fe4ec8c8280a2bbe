/*
 * Turns each Add call into a Notification raised on NotificationAppend. Nothing is stored, so a
 * notification raised with no subscriber is lost.
 */
using System;

namespace BusinessLogic.Notifications
{
    public class Notifier
    {
        public EventHandler<Notification> NotificationAppend;

        public void Add(string name, string text)
        {
            NotificationAppend?.Invoke(this, new Notification(name, text));
        }
    }
}
