/*
 * Receiver for text messages, such as BuyWorkplaceCommand's success and failure notices.
 */
namespace BusinessLogic
{
    public interface IObserver
    {
        void Say(string message);
    }
}
