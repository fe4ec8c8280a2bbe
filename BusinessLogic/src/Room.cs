/*
 * A building cell holding an optional employee and an optional workplace, keeping the workplace's
 * Employee in step with the room's. Each setter raises Changed after the update; House.Update
 * calls Update here, which forwards the time to the workplace.
 */
using System;

namespace BusinessLogic
{
    public class Room
    {
        public EventHandler Changed;
        private Employee _employee;
        private IWorkPlace _workPlace;

        public Employee Employee
        {
            get { return _employee; }
            set
            {
                _employee = value;
                if (WorkPlace != null)
                {
                    WorkPlace.Employee = _employee;
                }
                RaiseChanged();
            }
        }

        public IWorkPlace WorkPlace
        {
            get
            {
                return _workPlace;
            }
            set
            {
                // The old workplace is detached first, so it no longer holds the room's employee.
                if (_workPlace != null)
                {
                    _workPlace.Employee = null;
                }
                _workPlace = value;
                if (WorkPlace != null)
                {
                    WorkPlace.Employee = _employee;
                }
                RaiseChanged();
            }
        }

        internal void Update(float deltaTime)
        {
            WorkPlace?.Update(deltaTime);
        }

        private void RaiseChanged()
        {
            Changed?.Invoke(this, null);
        }
    }
}
