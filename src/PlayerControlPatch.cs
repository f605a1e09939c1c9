/*
 * Harmony hooks on player control that pick two lovers, share that choice and one setting with
 * other clients, and change how kills and deaths work for the couple. When impostors are assigned,
 * that client picks the lovers, sends them with SetCouple and attaches a Love component to each.
 * Every other client builds the same state when SetCouple arrives in the HandleRpc postfix. Both
 * paths first reset the players, custom objects and the win flag. Lover deaths and the couple's
 * win are sent as further custom calls that the same postfix handles.
 */
using HarmonyLib;
using System.Collections.Generic;
using UnhollowerBaseLib;
using Il2CppMscorlib = Il2CppSystem;
using System;
using UnityEngine;


namespace LoveCoupleMod
{
    [HarmonyPatch]
    class PlayerControlPatch
    {
        /// <summary>
        /// Returns each known player whose id matches none of the given infected entries, in the
        /// order of PlayerController.players; with an empty array it returns every player.
        /// </summary>
        public static List<Player> getCrewMates(Il2CppReferenceArray<GameData.PlayerInfo> infection)
        {
            List<Player> playerList = new List<Player>();
            foreach (Player player in PlayerController.players)
            {
                bool impostor = false;
                foreach (GameData.PlayerInfo pc in infection)
                {
                    if (player.playerdata.PlayerId == pc.Object.PlayerId)
                    {
                        impostor = true;
                        break;
                    }
                }

                if (impostor == false)
                {
                    playerList.Add(player);
                }
            }
            return playerList;
        }


        /// <summary>
        /// Runs after the game handles any call, so call ids the game does not know also reach this
        /// switch; each case must read values in the order the sender wrote them.
        /// </summary>
        [HarmonyPatch(typeof(PlayerControl), nameof(PlayerControl.HandleRpc))]
        public static void Postfix(byte ACCJCEHMKLN, Hazel.MessageReader HFPCBBHJIPJ)
        {
            switch ((CustomRPC)ACCJCEHMKLN)
            {
                case CustomRPC.SyncCustomSettings:
                    CustomGameOptions.BothLoversDie = HFPCBBHJIPJ.ReadBoolean();
                    break;
                case CustomRPC.SetCouple:
                    byte player1Id = HFPCBBHJIPJ.ReadByte();
                    byte player2Id = HFPCBBHJIPJ.ReadByte();
                    byte lover2IsCrewmate = HFPCBBHJIPJ.ReadByte();
                    // These steps mirror the sender's setup in the RpcSetInfected postfix, so both
                    // sides end up with the same lovers and the same flags.
                    HudManagerPatch.LoadSprites();
                    PlayerController.InitPlayers();
                    CustomGameObjectManager.deleteAll();
                    EndGameManagerPatch.LoveCoupleWins = false;
                    Player player1 = PlayerController.getPlayerById(player1Id);
                    Player player2 = PlayerController.getPlayerById(player2Id);
                    player1.components.Add(new Love(player1, player2));
                    player2.components.Add(new Love(player2, player1));
                    if (lover2IsCrewmate == 0)
                    {
                        ((Love)player2.GetComponentByName("Love")).spawnedAsImpostor = true;
                    }
                    Player localPlayer = PlayerController.getLocalPlayer();
                    // Hearts go on both lovers' name tags only when the local player is one of the
                    // lovers, so other players see no hearts.
                    if (player1 == localPlayer || player2 == localPlayer)
                    {
                        CustomGameObjectManager.AddObject(new Heart(player1.playerdata.nameText));
                        CustomGameObjectManager.AddObject(new Heart(player2.playerdata.nameText));
                    }
                    break;
                case CustomRPC.LoveWin:
                    LoveCoupleWins();
                    break;
                case CustomRPC.LoveSuicide:
                    byte playerId = HFPCBBHJIPJ.ReadByte();
                    Player player = PlayerController.getPlayerById(playerId);
                    // Because MurderPlayer is patched, this self kill also runs the MurderPlayer
                    // prefix and postfix further down on this client.
                    player.playerdata.MurderPlayer(player.playerdata);
                    break;
            }
        }


        /// <summary>
        /// Runs on the client that assigns impostors: it applies the couple locally and sends it to
        /// the others, who apply it in the HandleRpc postfix.
        /// </summary>
        [HarmonyPatch(typeof(PlayerControl), nameof(PlayerControl.RpcSetInfected))]
        public static void Postfix(Il2CppReferenceArray<GameData.PlayerInfo> FMAOEJEHPAO)
        {
            PlayerController.InitPlayers();
            CustomGameObjectManager.deleteAll();
            EndGameManagerPatch.LoveCoupleWins = false;
            List<Player> crewMates = getCrewMates(FMAOEJEHPAO);
            int lover1Index = new System.Random().Next(0, crewMates.Count);
            int lover2Index = new System.Random().Next(0, crewMates.Count);
            // For example, with five crewmates and both draws giving 4, lover2Index becomes (4 +
            // 1) % 5 = 0, so the two picks differ.
            if (lover1Index == lover2Index) lover2Index = (lover2Index + 1) % crewMates.Count;

            Player[] impostors = PlayerController.getImpostors();
            byte lover2IsCrewmate = (byte)new System.Random().Next(0, 3); // 1/3 -> 0
            if(lover2IsCrewmate == 0) //Sometimes lover2 is an impostor
            {
                lover2Index = new System.Random().Next(0, impostors.Length); 
            }

            Player lover1 = crewMates[lover1Index];
            Player lover2 = crewMates[lover2Index];
            if(lover2IsCrewmate == 0) //Sometimes lover2 is an impostor
            {
                lover2 = impostors[lover2Index];
            }

            // The two player ids and the flag are written in the same order that the SetCouple
            // case reads them back.
            var writer = AmongUsClient.Instance.StartRpc(PlayerControl.LocalPlayer.NetId, (byte)CustomRPC.SetCouple, Hazel.SendOption.Reliable);
            writer.Write(lover1.playerdata.PlayerId);
            writer.Write(lover2.playerdata.PlayerId);
            writer.Write(lover2IsCrewmate);
            writer.EndMessage();
            lover1.components.Add(new Love(lover1, lover2));
            lover2.components.Add(new Love(lover2, lover1));
            if (lover2IsCrewmate == 0) ((Love)lover2.GetComponentByName("Love")).spawnedAsImpostor = true;
            HudManagerPatch.LoadSprites();
            Player localPlayer = PlayerController.getLocalPlayer();
            if (lover1 == localPlayer || lover2 == localPlayer)
            {
                CustomGameObjectManager.AddObject(new Heart(lover1.playerdata.nameText));
                CustomGameObjectManager.AddObject(new Heart(lover2.playerdata.nameText));
            }
        }

        /// <summary>
        /// The BothLoversDie setting is sent along with the game settings, but only when there is
        /// another player to receive it.
        /// </summary>
        [HarmonyPatch(typeof(PlayerControl), nameof(PlayerControl.RpcSyncSettings))]
        public static void Postfix(GameOptionsData OMFKMPLOPPM)
        {
            if(PlayerControl.AllPlayerControls.Count > 1)
            {
                var writer = AmongUsClient.Instance.StartRpc(PlayerControl.LocalPlayer.NetId, (byte)CustomRPC.SyncCustomSettings, Hazel.SendOption.Reliable);
                writer.Write(CustomGameOptions.BothLoversDie);
                writer.EndMessage();
            }

        }

        /// <summary>
        /// Only the host acts here. When a lover dies and BothLoversDie is on, it kills the partner
        /// locally and sends LoveSuicide so that other clients do the same. Returning true lets the
        /// original Die run every time.
        /// </summary>
        [HarmonyPatch(typeof(PlayerControl), nameof(PlayerControl.Die))]
        public static bool Prefix(PlayerControl __instance, DeathReason CEFHOIEBAGF)
        {
            if(AmongUsClient.Instance.ClientId == AmongUsClient.Instance.HostId) 
            { 
                __instance.PKMHEDAKKHE.AKOHOAJIHBE = true;
                Player player = PlayerController.getPlayerById(__instance.PlayerId);
                if(player.hasComponent("Love") && CustomGameOptions.BothLoversDie) //If player is lover and both lovers are dying, kill the other
                {
                    Love love = (Love)player.GetComponentByName("Love");
                    var writer = AmongUsClient.Instance.StartRpc(PlayerControl.LocalPlayer.NetId, (byte)CustomRPC.LoveSuicide, Hazel.SendOption.Reliable);
                    writer.Write(love.lover.playerdata.PlayerId);
                    writer.EndMessage();
                    love.lover.playerdata.MurderPlayer(love.lover.playerdata);
                }
            }

            return true;
        }
        /// <summary>
        /// Sets LGEGJEHCFOG to false for every impostor and to true for each lover, then raises the
        /// win flag used by the end game patch. The ship status check calls this before ending the
        /// game, and so does each client that receives LoveWin.
        /// </summary>
        public static void LoveCoupleWins()
        {
            Player[] lovers= Love.getLovers();
            foreach(Player impostor in PlayerController.getImpostors())
            {
                impostor.playerdata.PKMHEDAKKHE.LGEGJEHCFOG = false;
            }
            foreach(Player player in lovers)
            {
                player.playerdata.PKMHEDAKKHE.LGEGJEHCFOG = true;
            }

            EndGameManagerPatch.LoveCoupleWins = true;
        }

        /// <summary>
        /// When the killer is a lover, LGEGJEHCFOG is set to true before the original kill runs.
        /// </summary>
        [HarmonyPatch(typeof(PlayerControl), nameof(PlayerControl.MurderPlayer))]
        public static bool Prefix(PlayerControl __instance, PlayerControl PAIBDFDMIGK)
        {
            if (PlayerController.getPlayerById(__instance.PlayerId).hasComponent("Love"))
            {
                __instance.PKMHEDAKKHE.LGEGJEHCFOG = true;
            }
            return true;
        }

        /// <summary>
        /// After the kill, the flag is reset to false unless this lover spawned as an impostor, so
        /// for a crewmate lover it stays true only during the kill.
        /// </summary>
        [HarmonyPatch(typeof(PlayerControl), nameof(PlayerControl.MurderPlayer))]
        public static void Postfix(PlayerControl __instance, PlayerControl PAIBDFDMIGK) 
        {
            Player player = PlayerController.getPlayerById(__instance.PlayerId);
            if (player.hasComponent("Love"))
            {
                if(!((Love)player.GetComponentByName("Love")).spawnedAsImpostor)
                    __instance.PKMHEDAKKHE.LGEGJEHCFOG = false;
            }
        }
    }
}
