/*
 * Gives each lover a component naming their partner, lists all lovers among the tracked players,
 * and decides the winner from who is still alive.
 */
using System.Collections.Generic;
using System.Linq;

namespace LoveCoupleMod
{
    class Love
    {
        public Player lover;
        public bool spawnedAsImpostor;

        public Love(Player player, Player lover)
        {
            this.lover = lover;
        }

        public static Player[] getLovers()
        {
            return PlayerController.players.FindAll(player => player.hasComponent("Love")).ToArray();
        }

        public static EndReason CheckWin()
        {
            Player[] lovers = getLovers();
            if (lovers.Length == 0) return EndReason.IgnoreEndReason;
            List<Player> living = PlayerController.players.FindAll(player => !player.playerdata.PKMHEDAKKHE.AKOHOAJIHBE);
            int impostors = living.Count(player => player.playerdata.PKMHEDAKKHE.LGEGJEHCFOG);
            // E.g. lovers 0 and 1 alive with 2 and 3 dead: the 2 living players are exactly the 2
            // lovers, so the couple wins before impostors are counted.
            if (living.Count == lovers.Length && lovers.All(living.Contains)) return EndReason.LoveWin;
            if (impostors == 0) return EndReason.CrewmateWin;
            if (impostors >= living.Count - impostors) return EndReason.ImpostorWin;
            return EndReason.NoWin;
        }
    }
}
