/*
 * Takes over the game's end checks so that the couple can win. The death-based game over check
 * always returns false. The patched HKAHCECCNBK first lets an expired reactor, oxygen or
 * laboratory countdown end the game as normal, then asks Love.CheckWin how the round should go.
 */
using HarmonyLib;
using System.Linq;
using UnhollowerBaseLib;

namespace LoveCoupleMod
{
    [HarmonyPatch(typeof(ShipStatus))]
    public class ShipStatusPatch
    {
        [HarmonyPostfix]
        [HarmonyPatch(typeof(ShipStatus), nameof(ShipStatus.IsGameOverDueToDeath))]
        public static void Postfix(ShipStatus __instance, ref bool __result)
        {
            // This overwrites the result on every call, so death counts alone never end the game;
            // wins decided by deaths go through Love.CheckWin in the prefix below.
            __result = false;
        }

        [HarmonyPatch(typeof(ShipStatus), "HKAHCECCNBK")]
        public static bool Prefix(ShipStatus __instance)
        {
            // When all tasks are complete, the custom checks are skipped and the original method
            // runs.
            if (!__instance.CheckTaskCompletion())
            {
                if (__instance.Systems.ContainsKey(SystemTypes.Reactor))
                {
                    var criticalSystem = __instance.Systems[SystemTypes.Reactor].Cast<ReactorSystemType>();
                    if (criticalSystem.IsActive && criticalSystem.Countdown <= 0f)
                    {
                        return true;
                    }
                }

                if (__instance.Systems.ContainsKey(SystemTypes.LifeSupp))
                {
                    var lifeSuppSystemType = __instance.Systems[SystemTypes.LifeSupp].Cast<LifeSuppSystemType>();
                    if (lifeSuppSystemType.IsActive && lifeSuppSystemType.Countdown <= 0f)
                    {
                        return true;
                    }
                }

                if (__instance.Systems.ContainsKey(SystemTypes.Laboratory))
                {
                    var criticalSystem = __instance.Systems[SystemTypes.Laboratory].Cast<ReactorSystemType>();
                    if (criticalSystem.IsActive && criticalSystem.Countdown <= 0f)
                    {
                        return true;
                    }
                }

                EndReason endReason = Love.CheckWin();
                if(endReason == EndReason.IgnoreEndReason)
                {
                    return true;
                }else if(endReason == EndReason.NoWin)
                {
                    return false;
                }
                else if(endReason == EndReason.LoveWin)
                {
                    // The win is sent to other clients and applied locally before the game ends
                    // with ImpostorByVote; returning false then skips the original check.
                    var writer = AmongUsClient.Instance.StartRpc(PlayerControl.LocalPlayer.NetId, (byte)CustomRPC.LoveWin, Hazel.SendOption.Reliable);
                    writer.Write((byte)endReason);
                    writer.EndMessage();
                    PlayerControlPatch.LoveCoupleWins();
                    ShipStatus.RpcEndGame(GameOverReason.ImpostorByVote, true);
                    return false;
                }
            }
            return true;
        }
    }
}
