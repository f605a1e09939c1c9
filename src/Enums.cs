/*
 * Holds the numeric ids the mod passes between its patches and over the network: the game's own
 * call ids, the mod's custom call ids, a string id, and the outcomes the win check returns.
 */
namespace LoveCoupleMod
{
    internal enum RPC
    {
        PlayAnimation = 0,
        CompleteTask = 1,
        SyncSettings = 2,
        SetInfected = 3,
        Exiled = 4,
        CheckName = 5,
        SetName = 6,
        CheckColor = 7,
        SetColor = 8,
        SetHat = 9,
        SetSkin = 10,
        ReportDeadBody = 11,
        MurderPlayer = 12,
        SendChat = 13,
        StartMeeting = 14,
        SetScanner = 15,
        SendChatNote = 16,
        SetPet = 17,
        SetStartCounter = 18,
        EnterVent = 19,
        ExitVent = 20,
        SnapTo = 21,
        Close = 22,
        VotingComplete = 23,
        CastVote = 24,
        ClearVote = 25,
        AddVote = 26,
        CloseDoorsOfType = 27,
        RepairSystem = 28,
        SetTasks = 29,
        UpdateGameData = 30,
    }

    /// <summary>
    /// The values start at 40, above every value in RPC, so a call byte cast to this type in the
    /// HandleRpc postfix matches only the mod's own calls.
    /// </summary>
    internal enum CustomRPC
    {
        SetCouple = 40,
        SyncCustomSettings = 41,
        LoveSuicide = 42,
        LoveWin = 43,
    }

    public enum CustomStringNames
    {
        CustomServerName = 3000
    }

    /// <summary>
    /// The ship status prefix lets the original end check run on IgnoreEndReason, stops it on NoWin
    /// and ends the game on LoveWin.
    /// </summary>
    public enum EndReason
    {
        LoveWin = 0,
        ImpostorWin = 1,
        CrewmateWin = 2,
        NoWin = -1,
        IgnoreEndReason = -2,
    }

}
