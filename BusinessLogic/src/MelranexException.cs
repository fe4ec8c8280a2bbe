/*
 * Exception type this code throws when its own rules are violated; it carries only a message.
 */
using System;

namespace BusinessLogic
{
    public class MelranexException : Exception
    {
        public MelranexException(string message) : base(message) { }
    }
}
