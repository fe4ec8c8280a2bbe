/*
 * Base for objects that report text to an optional IObserver. Say does nothing without an
 * observer, and prefixes the message with Name when one is set, so Name "A" turns "x" into "A: x".
 */
using System;

namespace BusinessLogic
{
    public abstract class Observable
    {
        public Observable(IObserver observer)
        {
            Observer = observer;
        }

        public string Name { get; set; }
        public IObserver Observer { get; set; }

        public void Say(string message)
        {
            if (Observer == null)
            {
                return;
            }

            var result = message;
            if (Name != null)
            {
                result = $"{Name}: {result}";
            }
            Observer.Say(result);
        }
    }
}
