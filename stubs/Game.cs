// Stand-in for the game: its players, its network client, its ship with its end check, and its end screen.
using System.Linq;
using Hazel;
using Il2CppSystem.Collections.Generic;
using UnhollowerBaseLib;
using UnityEngine;

public enum DeathReason
{
    Exile,
    Kill
}

public enum GameOverReason
{
    HumansByVote,
    HumansByTask,
    ImpostorByVote,
    ImpostorByKill,
    ImpostorBySabotage
}

public enum SystemTypes
{
    Reactor,
    LifeSupp,
    Laboratory
}

public class GameOptionsData
{
}

public class TextRenderer : Component
{
    public string Text;
}

public class GameData
{
    public class PlayerInfo
    {
        public PlayerControl Object;
        public bool LGEGJEHCFOG, AKOHOAJIHBE;
    }
}

public class PlayerControl : MonoBehaviour
{
    public static PlayerControl LocalPlayer;
    public static List<PlayerControl> AllPlayerControls = new List<PlayerControl>();
    public byte PlayerId;
    public uint NetId;
    public GameData.PlayerInfo PKMHEDAKKHE;
    public TextRenderer nameText;

    public static PlayerControl Seat(string name)
    {
        PlayerControl player = new GameObject(name).AddComponent<PlayerControl>();
        player.PlayerId = (byte)AllPlayerControls.Count;
        player.PKMHEDAKKHE = new GameData.PlayerInfo { Object = player };
        player.nameText = new GameObject("NameText").AddComponent<TextRenderer>();
        player.nameText.Text = name;
        AllPlayerControls.Add(player);
        LocalPlayer ??= player;
        return player;
    }

    /// <summary>
    /// Empty in this stub, unlike the game's method, which acts on each incoming call according to
    /// its id.
    /// </summary>
    public void HandleRpc(byte ACCJCEHMKLN, MessageReader HFPCBBHJIPJ)
    {
    }

    /// <summary>
    /// Only sets the flag locally and sends nothing, while the game's method also sends the call to
    /// the other players.
    /// </summary>
    public void RpcSetInfected(Il2CppReferenceArray<GameData.PlayerInfo> FMAOEJEHPAO)
    {
        foreach (GameData.PlayerInfo infected in FMAOEJEHPAO)
            infected.LGEGJEHCFOG = true;
    }

    /// <summary>
    /// Sends nothing in this stub; the game's method sends the options to the other players.
    /// </summary>
    public void RpcSyncSettings(GameOptionsData OMFKMPLOPPM)
    {
    }

    public void Die(DeathReason CEFHOIEBAGF)
    {
        PKMHEDAKKHE.AKOHOAJIHBE = true;
    }

    public void MurderPlayer(PlayerControl PAIBDFDMIGK)
    {
        if (PKMHEDAKKHE.LGEGJEHCFOG && !PAIBDFDMIGK.PKMHEDAKKHE.AKOHOAJIHBE)
            PAIBDFDMIGK.Die(DeathReason.Kill);
    }
}

public class AmongUsClient
{
    public static AmongUsClient Instance = new AmongUsClient();
    public int ClientId, HostId;
    public System.Collections.Generic.List<(byte callId, byte[] bytes)> sent = new();

    /// <summary>
    /// Records the id and bytes when the message ends, rather than starting a network message.
    /// </summary>
    public MessageWriter StartRpc(uint targetNetId, byte callId, SendOption option)
    {
        return new MessageWriter(bytes => sent.Add((callId, bytes)));
    }
}

public class ISystemType : Il2CppObjectBase
{
    public bool IsActive;
    public float Countdown;
}

public class ReactorSystemType : ISystemType
{
}

public class LifeSuppSystemType : ISystemType
{
}

public class ShipStatus : MonoBehaviour
{
    public static ShipStatus Instance;
    public Dictionary<SystemTypes, ISystemType> Systems = new Dictionary<SystemTypes, ISystemType>();
    public bool TasksDone;

    static int Living(bool impostor)
    {
        return PlayerControl.AllPlayerControls.Count(player => !player.PKMHEDAKKHE.AKOHOAJIHBE && player.PKMHEDAKKHE.LGEGJEHCFOG == impostor);
    }

    public bool CheckTaskCompletion()
    {
        return TasksDone;
    }

    public bool IsGameOverDueToDeath()
    {
        return Living(true) == 0 || Living(true) >= Living(false);
    }

    public void HKAHCECCNBK()
    {
        if (Systems.Values.Any(system => system.IsActive && system.Countdown <= 0f))
            RpcEndGame(GameOverReason.ImpostorBySabotage, false);
        else if (CheckTaskCompletion())
            RpcEndGame(GameOverReason.HumansByTask, false);
        else if (Living(true) == 0)
            RpcEndGame(GameOverReason.HumansByVote, false);
        else if (Living(true) >= Living(false))
            RpcEndGame(GameOverReason.ImpostorByKill, false);
    }

    public static void RpcEndGame(GameOverReason endReason, bool showAd)
    {
        EndGameManager.Instance = new EndGameManager();
        EndGameManager.Instance.EndReason = endReason;
        EndGameManager.Instance.SetEverythingUp();
    }
}

public class EndGameManager : MonoBehaviour
{
    public static EndGameManager Instance;
    public GameOverReason EndReason;
    public TextRenderer WinText;

    public void SetEverythingUp()
    {
        WinText = new TextRenderer();
        WinText.Text = EndReason.ToString();
    }
}
