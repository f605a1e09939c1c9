/*
 * Wraps each game player with a list of mod components looked up by type name, and keeps a static
 * list of these wrappers rebuilt from the seated players.
 */
using System.Collections.Generic;

namespace LoveCoupleMod
{
    class Player
    {
        public PlayerControl playerdata;
        public List<object> components = new List<object>();

        public Player(PlayerControl playerdata)
        {
            this.playerdata = playerdata;
        }

        public object GetComponentByName(string name)
        {
            // Compares the runtime type's short name, so "Love" finds a Love component; the first
            // match wins and no match gives null.
            return components.Find(component => component.GetType().Name == name);
        }

        public bool hasComponent(string name)
        {
            return GetComponentByName(name) != null;
        }
    }

    static class PlayerController
    {
        public static List<Player> players = new List<Player>();

        public static void InitPlayers()
        {
            // A new list drops the previous game's wrappers with their components, so ids not
            // seated at this call give null from getPlayerById.
            players = new List<Player>();
            foreach (PlayerControl player in PlayerControl.AllPlayerControls)
                players.Add(new Player(player));
        }

        public static Player getPlayerById(byte id)
        {
            return players.Find(player => player.playerdata.PlayerId == id);
        }

        public static Player getLocalPlayer()
        {
            return getPlayerById(PlayerControl.LocalPlayer.PlayerId);
        }

        public static Player[] getImpostors()
        {
            return players.FindAll(player => player.playerdata.PKMHEDAKKHE.LGEGJEHCFOG).ToArray();
        }
    }
}
