/*
 * Keeps the player's active credits and routes their money through the shared PaymentSystem.
 * Taking a credit earns its principal, and every payment is booked under the credits category with
 * the credit's ToString as its name. A credit is dropped once its remaining value reaches zero or
 * below, and CreditsChanged is raised when the list changes.
 */
using System;
using System.Collections.Generic;
using BusinessLogic.Payments;

namespace BusinessLogic.Credits
{
    public class CreditManager
    {
        public EventHandler CreditsChanged;

        private readonly PaymentSystem _paymentSystem;

        public CreditManager(PaymentSystem paymentSystem)
        {
            Credits = new List<Credit>();
            _paymentSystem = paymentSystem;
        }

        public List<Credit> Credits { get; }

        public void AddCredit(Credit credit)
        {
            Credits.Add(credit);
            CreditsChanged?.Invoke(this, null);
            _paymentSystem.Earn(credit.OriginValue, Names.Credits, Names.NewCredit);
        }

        public void MakePayment(Credit credit, decimal payment)
        {
            // The money is booked before the credit itself is updated, and both steps use the same
            // payment amount.
            this.Pay(credit, payment);
            credit.MakePayment(payment);
            if (RemoveIfEmpty(credit))
            {
                this.RaiseCreditsChanged();
            }
        }

        /// <summary>
        /// Pays each credit's monthly amount. Removing finished credits waits for Refresh, because
        /// the list cannot change inside this foreach.
        /// </summary>
        public void OnEndOfMounth()
        {
            foreach (var credit in this.Credits)
            {
                this.Pay(credit, credit.MounthPayment);
                credit.MakeMounthPayment();
            }

            Refresh();
        }

        public void Refresh()
        {
            var count = this.Credits.Count;
            // Walks backwards so that removing Credits[i] does not shift entries still to be
            // visited. The event is raised once, and only if something was removed.
            for (int i = this.Credits.Count - 1; i >= 0; i--)
            {
                RemoveIfEmpty(Credits[i]);
            }

            if (count != Credits.Count)
            {
                RaiseCreditsChanged();
            }
        }

        private void Pay(Credit credit, decimal payment)
        {
            _paymentSystem.Pay(payment, Names.Credits, credit.ToString());
        }

        private void RaiseCreditsChanged()
        {
            CreditsChanged?.Invoke(this, null);
        }

        private bool RemoveIfEmpty(Credit credit)
        {
            if (credit.RestValue > 0)
            {
                return false;
            }

            Credits.Remove(credit);
            return true;
        }
    }
}
