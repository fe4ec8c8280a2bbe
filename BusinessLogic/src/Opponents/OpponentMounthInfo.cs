/*
 * Declares an internal class with no members.
 */
namespace BusinessLogic.Opponents
{
    internal class OpponentMounthInfo
    {
    }
}
