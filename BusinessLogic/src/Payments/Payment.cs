/*
 * Immutable record of one money movement: a signed value, the game date, a category and a name.
 * PaymentSystem keeps these in its ledger and reports.
 */
using System;

namespace BusinessLogic.Payments
{
    public class Payment
    {
        public Payment(decimal value, DateTime date, string category, string name)
        {
            Value = value;
            Date = date;
            Category = category;
            Name = name;
        }

        public string Category { get; }

        public DateTime Date { get; }

        public string Name { get; }

        public decimal Value { get; }
    }
}
