/*
 * Models an annuity-style loan. The constructor fixes an equal monthly payment from the principal,
 * the yearly percentage rate and the term, and sets the total still owed. Monthly and extra
 * payments lower that total and raise Changed. An extra payment spreads what remains evenly over
 * the months left.
 */
using System;

namespace BusinessLogic.Credits
{
    public class Credit
    {
        public Credit(decimal originValue, decimal ratio, int numberOfMounth)
        {
            OriginValue = originValue;
            MounthPayment = CalculateMounthPayment(originValue, ratio, numberOfMounth);
            // The total owed is the full payment schedule, not the principal: 1000 at 12% over 12
            // months gives about 88.85 a month and about 1066.19 owed.
            RestValue = this.MounthPayment * numberOfMounth;
            NumberOfMounth = numberOfMounth;
            Ratio = ratio;
        }

        public decimal MounthPayment { get; private set; }

        public int NumberOfMounth { get; private set; }

        public decimal OriginValue { get; }

        public decimal Ratio { get; }

        public decimal RestValue { get; private set; }

        public static decimal CalculateMounthPayment(decimal originValue, decimal ratio, int numberOfMounths)
        {
            return originValue * Koef(ratio, numberOfMounths);
        }

        /// <summary>
        /// Previews the same recalculation as MakePayment without changing any state.
        /// </summary>
        public decimal CalculateNewMounthPay(decimal extraPayment)
        {
            var restValue = this.RestValue - extraPayment;
            return restValue / NumberOfMounth;
        }

        public EventHandler Changed;

        /// <summary>
        /// Lowers the debt by exactly one instalment and shortens the term by one month.
        /// </summary>
        public void MakeMounthPayment()
        {
            this.RestValue -= MounthPayment;
            NumberOfMounth--;
            RaiseChanged();
        }

        private void RaiseChanged()
        {
            Changed?.Invoke(this, null);
        }

        /// <summary>
        /// Recomputes the monthly payment as remaining debt divided by remaining months: with 1000
        /// owed over 10 months, paying 200 leaves 800 and gives 80 a month.
        /// </summary>
        public void MakePayment(decimal payment)
        {
            this.RestValue -= payment;
            this.MounthPayment = this.RestValue / NumberOfMounth;
            RaiseChanged();
        }

        public override string ToString()
        {
            return "Credit";
        }

        /// <summary>
        /// Annuity factor r / (1 - (1 + r)^-T), where r is the monthly rate. A zero rate makes the
        /// denominator 0, so the decimal division throws.
        /// </summary>
        private static decimal Koef(decimal yearRate, int T)
        {
            return MounthRate(yearRate) / (decimal)(1 - Math.Pow((double)(1 + MounthRate(yearRate)), -T));
        }
        /// <summary>
        /// Converts a yearly percentage to a monthly fraction, so 12 becomes 0.01.
        /// </summary>
        private static decimal MounthRate(decimal yearRate)
        {
            return yearRate / 1200m;
        }
    }
}
