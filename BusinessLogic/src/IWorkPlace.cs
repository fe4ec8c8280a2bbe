/*
 * Contract for a workplace that has an employee, reports progress, advances by elapsed time and
 * can stop.
 */
namespace BusinessLogic
{
    public interface IWorkPlace
    {
        float CurrentProgress { get; }
        Employee Employee { get; set; }

        System.EventHandler ProductChanged { get; set; }

        void Stop();
        void Update(float deltaTime);
    }
}
