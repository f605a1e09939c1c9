/*
 * Registers the mod with the loader; on load it applies every Harmony patch in this assembly under
 * the mod's id.
 */
using BepInEx;
using BepInEx.IL2CPP;
using HarmonyLib;

namespace LoveCoupleMod
{
    [BepInPlugin(Id, "Love Couple Mod", "1.0.0")]
    public class LoveCoupleModPlugin : BasePlugin
    {
        public const string Id = "lovecouplemod";

        public override void Load()
        {
            new Harmony(Id).PatchAll();
        }
    }
}
