/*
 * Runs after the game fills in its end screen and, when the couple has won, replaces the win text
 * with the couple's message.
 */
using HarmonyLib;

namespace LoveCoupleMod
{
    [HarmonyPatch(typeof(EndGameManager), nameof(EndGameManager.SetEverythingUp))]
    class EndGameManagerPatch
    {
        public static bool LoveCoupleWins;

        public static void Postfix(EndGameManager __instance)
        {
            if (LoveCoupleWins) __instance.WinText.Text = "Love Couple Wins";
        }
    }
}
