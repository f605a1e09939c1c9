// Plays one game with the mod: the loader's part and the game's part, on the stand-ins in stubs/.
using System;
using System.Linq;
using LoveCoupleMod;
using UnhollowerBaseLib;

// Loading applies every Harmony patch in the assembly, so the game calls below run with the mod's
// patches in place.
new LoveCoupleModPlugin().Load();
ShipStatus.Instance = new ShipStatus();
// Seat numbers players from 0 and makes the first one the local player, so each player's id equals
// its index here.
PlayerControl[] players = args.Select(PlayerControl.Seat).ToArray();
PlayerControl impostor = players[^1];
PlayerControl.LocalPlayer.RpcSyncSettings(new GameOptionsData());
PlayerControl.LocalPlayer.RpcSetInfected(new Il2CppReferenceArray<GameData.PlayerInfo>(new[] { impostor.PKMHEDAKKHE }));

// The first two bytes of the couple message are the lovers' ids, which serve directly as indexes
// into players.
byte[] couple = AmongUsClient.Instance.sent.First(rpc => rpc.callId == (byte)CustomRPC.SetCouple).bytes[..2];
Console.WriteLine($"Impostor: {impostor.nameText.Text}. Couple: {players[couple[0]].nameText.Text} and {players[couple[1]].nameText.Text}");
Console.WriteLine("Hearts by: " + Names(player => player.nameText.transform.children.Count > 0));

ShipStatus.Instance.HKAHCECCNBK();
foreach (PlayerControl victim in players)
{
    if (EndGameManager.Instance != null) break;
    // Since && binds tighter than ||, a lover is spared only when the impostor is the other lover,
    // so the impostor skips its own partner.
    if (victim == impostor || victim.PKMHEDAKKHE.AKOHOAJIHBE || couple.Contains(victim.PlayerId) && couple.Contains(impostor.PlayerId)) continue;
    impostor.MurderPlayer(victim);
    ShipStatus.Instance.HKAHCECCNBK();
}

Console.WriteLine("RPCs sent: " + string.Join(", ", AmongUsClient.Instance.sent.Select(rpc => $"{(CustomRPC)rpc.callId}[{string.Join(" ", rpc.bytes)}]")));
Console.WriteLine("Dead: " + Names(player => player.PKMHEDAKKHE.AKOHOAJIHBE));
Console.WriteLine("End screen: " + EndGameManager.Instance.WinText.Text);

string Names(Func<PlayerControl, bool> which)
{
    return string.Join(", ", players.Where(which).Select(player => player.nameText.Text));
}
