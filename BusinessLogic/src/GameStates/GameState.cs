/*
 * Phases the game can be in, and None is the default value.
 */
namespace BusinessLogic.GameStates
{
    public enum GameState
    {
        None,
        WaitFirstCredit,
        WaitHouseBuilt,
        GameInProgress,
        LessZeroMoney,
    }
}
