/*
 * Holds the player's money, house and PaymentSystem. Money changes are logged through
 * Observable.Say. PaymentSystem is created with this player and the TimeManager, and salaries are
 * counted from the staffed rooms of House.
 */
using BusinessLogic.Payments;
using System;
using System.Linq;

namespace BusinessLogic
{
    public class Player : Observable
    {
        private decimal _money;
        public Player(decimal money, TimeManager timeManager = null, IObserver observer = null) : base(observer)
        {
            TimeManager = timeManager;
            Money = money;
            PaymentSystem = new PaymentSystem(this, timeManager);
        }

        public House House { get; set; }
        public decimal Money
        {
            get { return _money; }
            // Setting an equal value logs an increase of 0; for a non-negative start, the
            // constructor's first assignment logs the starting sum as an increase from 0.
            set
            {
                if (value >= _money)
                {
                    Say(string.Format(LogMessages.MoneyIncrease, value - _money, value));
                }
                if (value < _money)
                {
                    Say(string.Format(LogMessages.MoneyDecrease, value - _money, value));
                }
                _money = value;
            }
        }
        public PaymentSystem PaymentSystem { get; }
        public TimeManager TimeManager { get; }

        public void PayMounthSalary()
        {
            // Requires House to be set; 4 staffed rooms cost 4 * 5 = 20.
            var employeeCount = House.GetRooms().Count(r => r.Employee != null);
            PaymentSystem.Pay(employeeCount * Constants.MounthSalary, Names.Empoloyes, Names.Salary);
        }

        public void Update()
        {            
            // When House is null, the null-conditional skips the whole call, including the
            // TimeManager read; otherwise TimeManager must not be null.
            House?.Update(TimeManager.DeltaTime);
        }
    }
}
