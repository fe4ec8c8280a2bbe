/*
 * Bundles the game-wide objects that GameStateManager.Start builds (player, time, market, credits,
 * commands, notifications and opponents) into one immutable object. It derives from EventArgs, so
 * the same instance can be passed directly as the Started event's argument, and Update later reads
 * its parts each frame.
 */
using System;
using BusinessLogic;
using BusinessLogic.Commands;
using BusinessLogic.Credits;
using BusinessLogic.GameStates;
using BusinessLogic.Notifications;
using BusinessLogic.Opponents;

namespace BusinessLogic.GameStates
{
    public class GameInfo : EventArgs
    {
        public GameInfo(Player player, TimeManager timeManager, Market market, CreditManager creditManager,
            Commander commander, Notifier notifier, Opponent[] opponents)
        {
            Player = player;
            TimeManager = timeManager;
            Market = market;
            CreditManager = creditManager;
            Commander = commander;
            Notifier = notifier;
            Opponents = opponents;
        }

        public Commander Commander { get; }

        public CreditManager CreditManager { get; }

        public Market Market { get; }

        public Opponent[] Opponents { get; }

        public Player Player { get; }

        public TimeManager TimeManager { get; }
        
        public Notifier Notifier { get; }
    }
}
