/*
 * A production or trade request for one product. Count is what remains and InitialCount is the
 * total requested. A fixed order finishes when Count reaches 0 or below; an infinite order never
 * finishes until ForceClose clears its flag.
 */
namespace BusinessLogic.Orders
{
    public class Order
    {
        public int Count { get; private set; }

        public bool Finished => !Infinite && Count <= 0;

        public bool Infinite { get; set; }

        public int InitialCount { get; private set; }

        public string ProductName { get; set; }

        public void AccomplishProduct(int count)
        {
            this.Count -= count;
        }

        /// <summary>
        /// Changes both counts, so an order of 5 followed by +3 gives Count 8 and InitialCount 8.
        /// AccomplishProduct, by contrast, lowers only Count.
        /// </summary>
        public void ChangeOrder(int delta)
        {
            this.InitialCount += delta;
            this.Count += delta;
        }

        public void ForceClose()
        {
            this.Infinite = false;
            this.Count = 0;
        }

        public void Initialize(string name, int count)
        {
            this.ProductName = name;
            this.InitialCount = count;
            this.Count = count;
        }

        public void InitializeInfinity(string name)
        {
            this.ProductName = name;
            this.Infinite = true;
        }

        public string InitialToString()
        {
            return $"{this.ProductName}: {this.InitialCount}";
        }
    }
}
