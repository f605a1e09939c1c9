/*
 * Drives the mod through the stub game: each test reseats players and resets the shared statics,
 * then feeds calls in as host or client and checks the sent messages, player flags, hearts and end
 * screen. The patches go on once in the static constructor, and parallel runs are turned off
 * because all tests share those statics.
 */
using System.Linq;
using Hazel;
using LoveCoupleMod;
using UnhollowerBaseLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ModTests
{
    static ModTests()
    {
        new LoveCoupleModPlugin().Load();
    }

    /// <summary>
    /// Resets seats, client, ship, end screen and option so one test's state does not reach the
    /// next; with 4 seats P0 is local and P3 is the impostor.
    /// </summary>
    static PlayerControl[] Seat(int count)
    {
        PlayerControl.AllPlayerControls.Clear();
        PlayerControl.LocalPlayer = null;
        AmongUsClient.Instance = new AmongUsClient();
        ShipStatus.Instance = new ShipStatus();
        EndGameManager.Instance = null;
        CustomGameOptions.BothLoversDie = true;
        PlayerControl[] players = Enumerable.Range(0, count).Select(i => PlayerControl.Seat("P" + i)).ToArray();
        players[^1].PKMHEDAKKHE.LGEGJEHCFOG = true;
        return players;
    }

    /// <summary>
    /// Passes the bytes to the local player's HandleRpc as an incoming call with that id.
    /// </summary>
    static void Rpc(CustomRPC call, params byte[] bytes)
    {
        PlayerControl.LocalPlayer.HandleRpc((byte)call, new MessageReader(bytes));
    }

    static Love LoveOf(PlayerControl player)
    {
        return (Love)PlayerController.getPlayerById(player.PlayerId).GetComponentByName("Love");
    }

    [Fact]
    public void HostStartLinksTwoPlayersAndTellsTheClients()
    {
        bool impostorLover = false;
        // The final assert needs at least one of these 40 starts to put the impostor in the
        // couple.
        for (int game = 0; game < 40; game++)
        {
            PlayerControl[] players = Seat(4);
            PlayerControl.LocalPlayer.RpcSetInfected(new Il2CppReferenceArray<GameData.PlayerInfo>(new[] { players[3].PKMHEDAKKHE }));
            byte[] couple = AmongUsClient.Instance.sent.Single(rpc => rpc.callId == (byte)CustomRPC.SetCouple).bytes;
            PlayerControl lover1 = players[couple[0]], lover2 = players[couple[1]];
            Assert.NotSame(lover1, lover2);
            Assert.Same(lover2, LoveOf(lover1).lover.playerdata);
            Assert.Same(lover1, LoveOf(lover2).lover.playerdata);
            Assert.Equal(couple[2] == 0, lover2 == players[3]);
            if (couple[2] == 0)
            {
                impostorLover = true;
                lover2.MurderPlayer(players.First(player => player != lover1 && player != lover2));
                Assert.True(lover2.PKMHEDAKKHE.LGEGJEHCFOG);
            }
        }
        Assert.True(impostorLover);
    }

    [Fact]
    public void ClientTakesTheCoupleAndShowsHeartsOnlyToALover()
    {
        PlayerControl[] players = Seat(4);
        PlayerControl.LocalPlayer = players[1];
        // Players 1 and 3 become the couple, the third byte 0 marking player 3 as spawned
        // impostor; with player 1 local, only the two lovers' names get a heart.
        Rpc(CustomRPC.SetCouple, 1, 3, 0);
        Assert.Same(players[3], LoveOf(players[1]).lover.playerdata);
        Assert.True(LoveOf(players[3]).spawnedAsImpostor);
        Assert.Equal(new[] { 0, 1, 0, 1 }, players.Select(player => player.nameText.transform.children.Count));

        PlayerControl.LocalPlayer = players[0];
        // With player 0 local and outside the new couple, every heart goes, the earlier pair's
        // included.
        Rpc(CustomRPC.SetCouple, 1, 2, 1);
        Assert.All(players, player => Assert.Empty(player.nameText.transform.children));
    }

    [Fact]
    public void SettingIsSentOnlyWithOthersSeatedAndTakenByClients()
    {
        Seat(1);
        PlayerControl.LocalPlayer.RpcSyncSettings(new GameOptionsData());
        Assert.Empty(AmongUsClient.Instance.sent);

        Seat(2);
        CustomGameOptions.BothLoversDie = false;
        PlayerControl.LocalPlayer.RpcSyncSettings(new GameOptionsData());
        var rpc = Assert.Single(AmongUsClient.Instance.sent);
        Assert.Equal((byte)CustomRPC.SyncCustomSettings, rpc.callId);
        // False goes out as byte 0, and an incoming 1 turns the option back on.
        Assert.Equal(new byte[] { 0 }, rpc.bytes);
        Rpc(CustomRPC.SyncCustomSettings, 1);
        Assert.True(CustomGameOptions.BothLoversDie);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void HostKillsTheOtherLoverWhenBothLoversDie(bool bothLoversDie)
    {
        PlayerControl[] players = Seat(3);
        Rpc(CustomRPC.SetCouple, 0, 1, 1);
        CustomGameOptions.BothLoversDie = bothLoversDie;
        players[2].MurderPlayer(players[0]);
        Assert.Equal(bothLoversDie, players[1].PKMHEDAKKHE.AKOHOAJIHBE);
        // The lover-death call carries the other lover's id, 1, and is sent only when the option
        // is on.
        Assert.Equal(bothLoversDie, AmongUsClient.Instance.sent.Any(rpc => rpc.callId == (byte)CustomRPC.LoveSuicide && rpc.bytes[0] == 1));
        Assert.False(players[1].PKMHEDAKKHE.LGEGJEHCFOG);
    }

    [Fact]
    public void ClientMarksTheLoverDeadAndTheCoupleAsWinners()
    {
        PlayerControl[] players = Seat(3);
        Rpc(CustomRPC.SetCouple, 0, 1, 1);
        AmongUsClient.Instance.ClientId = 1;
        Rpc(CustomRPC.LoveSuicide, 1);
        Assert.True(players[1].PKMHEDAKKHE.AKOHOAJIHBE);
        Assert.False(players[0].PKMHEDAKKHE.AKOHOAJIHBE);
        // The win call gives both lovers the impostor flag and leaves player 2 without it.
        Rpc(CustomRPC.LoveWin, 0);
        Assert.Equal(new[] { true, true, false }, players.Select(player => player.PKMHEDAKKHE.LGEGJEHCFOG));
    }

    [Fact]
    public void CoupleLeftAloneEndsTheGameForThem()
    {
        PlayerControl[] players = Seat(4);
        Rpc(CustomRPC.SetCouple, 0, 1, 1);
        players[3].MurderPlayer(players[2]);
        // One impostor against two living lovers is neither the couple alone nor an impostor
        // majority, so nothing ends.
        ShipStatus.Instance.HKAHCECCNBK();
        Assert.Null(EndGameManager.Instance);

        players[3].Die(DeathReason.Exile);
        // With the impostor exiled only the couple lives, so the check sends LoveWin, moves the
        // impostor flags to the lovers and ends as ImpostorByVote with the couple's text.
        ShipStatus.Instance.HKAHCECCNBK();
        Assert.Contains(AmongUsClient.Instance.sent, rpc => rpc.callId == (byte)CustomRPC.LoveWin);
        Assert.Equal(new[] { true, true, false, false }, players.Select(player => player.PKMHEDAKKHE.LGEGJEHCFOG));
        Assert.Equal(GameOverReason.ImpostorByVote, EndGameManager.Instance.EndReason);
        Assert.Equal("Love Couple Wins", EndGameManager.Instance.WinText.Text);
    }

    [Fact]
    public void GameDecidesAfterSabotageOrWithoutCouple()
    {
        Seat(4);
        Rpc(CustomRPC.SetCouple, 0, 1, 1);
        ShipStatus.Instance.Systems[SystemTypes.Reactor] = new ReactorSystemType { IsActive = true, Countdown = 0f };
        ShipStatus.Instance.HKAHCECCNBK();
        Assert.Equal(GameOverReason.ImpostorBySabotage, EndGameManager.Instance.EndReason);

        Seat(2);
        // Rebuilding the wrappers from the two new seats drops the old couple, so the end falls
        // back to 1 impostor against 1 crewmate.
        PlayerController.InitPlayers();
        Assert.False(ShipStatus.Instance.IsGameOverDueToDeath());
        ShipStatus.Instance.HKAHCECCNBK();
        Assert.Equal("ImpostorByKill", EndGameManager.Instance.WinText.Text);
    }
}
