/*
 * Stops a room's workplace, clears its employee and detaches it from the room, and skips empty
 * rooms.
 */
namespace BusinessLogic.Commands
{
    public class RemoveWorkplaceCommand
    {
        public void Execute(Room room)
        {
            var workPlace = room.WorkPlace;

            if (workPlace == null)
            {
                return;
            }

            workPlace.Stop();
            // Only the workplace's Employee is cleared here, and the room's own Employee is not
            // changed.
            workPlace.Employee = null;
            room.WorkPlace = null;
        }
    }
}
