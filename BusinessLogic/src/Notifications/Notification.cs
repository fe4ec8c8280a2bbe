/*
 * Event arguments for one notification: an immutable pair of name and text raised through
 * Notifier.
 */
using System;

namespace BusinessLogic.Notifications
{
    public class Notification : EventArgs
    { 
        public Notification(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public string Name { get; }

        public string Text { get; }
    }
    
}
