/*
 * Removes the employee from a room, and a room without an employee is left unchanged.
 */
namespace BusinessLogic.Commands
{
    public class FireCommand
    {
        public bool CanExecute(Room room)
        {
            return room.Employee != null;
        }

        public void Execute(Room room)
        {
            if (CanExecute(room))
            {
                room.Employee = null;
            }
        }
    }
}
