/*
 * Declares the contracts for messages passed through the mini-game engine, with no behaviour of
 * its own. MessageResult gives each message a numeric result code, and IMessageCore carries that
 * code together with a name, a restore flag and a force flag. INextRoundMessage and IRoundMessage
 * both extend IMessageCore. A next-round message points at the round message it should load, so
 * one next-round message carries two independent sets of core fields. IRoundMessage also takes the
 * share flag from ISharingMessage and adds win amounts, pick counts, selection access,
 * string-keyed values, states and named actions.
 */
using System;
using System.Collections.Generic;

namespace MinigameEngine.Infrastructure.Messaging
{
    /// <summary>
    /// Explicit values keep the numeric codes stable when results are stored or exchanged.
    /// </summary>
    public enum MessageResult
    {
        /// <summary>
        /// StartAnimation is 0, so it is also default(MessageResult); a message whose Result was
        /// never set reads as StartAnimation rather than None.
        /// </summary>
        StartAnimation = 0,
        FinishAniamtion = 1,
        Any = 2,
        /// <summary>
        /// None is 3, not the zero default, so a check for None does not catch a Result that was
        /// never assigned.
        /// </summary>
        None = 3,
        Win = 4,
        Lose = 5,
        BigWin = 6,
        Start = 7,
        Finish = 8,
        Restore = 9,
        InitRound = 10,
        Custom = 11,
        Add = 12,
        Remove = 13,
        AddState = 14,
        AddStep = 15,
        All_Sent = 16,
        AllItemsPicked = 17,
        AllValues = 18,
        AmountChanged = 19,
        Animation = 20,
        AnimationForNextRound = 21,
        AutoFinishChoise = 22,
        AutoFinishWinChoise = 23,
        AutopickSelection = 24,
        BaseGame = 25,
        BeforeJackpot = 26,
        Block = 27,
        Bonus = 28,
        BonusComplete = 29,
        BonusEnd = 30,
        BonusFinished = 31,
        BonusGainSpin = 32,
        BonusGameEnd = 33,
        BonusGameEnded = 34,
        BonusGameInit = 35,
        BonusLevel = 36,
        BonusMultiplierSum = 37,
        BonusReveal = 38,
        BonusRuleFinished = 39,
        BonusSecondRoundStart = 40,
        BonusSelection = 41,
        BonusTriggered = 42,
        BonusWin = 43,
        CallNextGame = 44,
        CardSelected = 45,
        ChangeLevel = 46,
        CoinsItemSelect = 47,
        CoinsWinEvent = 48,
        CollectableButton = 49,
        CollectItemSelect = 50,
        Continue = 51,
        Default = 52,
        DefaultDataTransfer = 53,
        Dim = 54,
        DimCommonMessage = 55,
        DimmedState = 56,
        DiscWinInfo = 57,
        DrawBonus = 58,
        EnabledSpinButton = 59,
        End = 60,
        EndBonus = 61,
        EndGame = 62,
        EndWin = 63,
        EntryState = 64,
        Event = 65,
        EventHappen = 66,
        Executable = 67,
        Fail = 68,
        Failed = 69,
        FailState = 70,
        Failure = 71,
        FinalMessage = 72,
        FinalStep = 73,
        FinalWin = 74,
        FinishAction = 75,
        FinishBonus = 76,
        FinishChoice = 77,
        FinishCollectPick = 78,
        Finished = 79,
        FinishLevel = 80,
        FinishManager = 81,
        FinishRound = 82,
        FinishWinChoise = 83,
        First = 84,
        Flood = 85,
        FoundJackpot = 86,
        FreeSpinsEnd = 87,
        FullReveal = 88,
        GameBonus = 89,
        GameExtraResult = 90,
        GameFailure = 91,
        GameIntro = 92,
        GameRestoreResult = 93,
        GameResult = 94,
        GameWin = 95,
        GoalReached = 96,
        GoalWin = 97,
        GOLD_SELECT = 98,
        HighLightAnimation = 99,
        Horizontal = 100,
        IdleAnimation = 101,
        IdleComplete = 102,
        IdleIn = 103,
        Info = 104,
        Informational = 105,
        InitBonusLevel = 106,
        Initial = 107,
        Initialization = 108,
        Initialize = 109,
        Initializing = 110,
        InitialStep = 111,
        INTERMEDIATE_BIG_WIN = 112,
        Internal = 113,
        /// <summary>
        /// INTRO and Intro are separate members with codes 114 and 115, since C# names are
        /// case-sensitive; a name parsed with case ignored cannot tell them apart.
        /// </summary>
        INTRO = 114,
        Intro = 115,
        IntroEnd = 116,
        ItemClick = 117,
        ItemClickWithResult = 118,
        ItemComplete = 119,
        ItemFinish = 120,
        ItemSelected = 121,
        ItemsVisible = 122,
        ItemWon = 123,
        Jackpot = 124,
        JackpotEvent = 125,
        JackpotIncrease = 126,
        Jump = 127,
        Last = 128,
        LastInRound = 129,
        LastRound = 130,
        LastRoundSent = 131,
        LoadScene = 132,
        LooseBonus = 133,
        LooseJackpot = 134,
        LoseWin = 135,
        Loss = 136,
        MachinePay = 137,
        MessageAction = 138,
        Mult = 139,
        MultiPick = 140,
        MultiplierChange = 141,
        MultiplierIncrease = 142,
        NextRound = 143,
        NextStep = 144,
        NOT_WIN = 145,
        Ok = 146,
        OpenBonus = 147,
        Opened = 148,
        OpenPick = 149,
        OpenPickWithBomb = 150,
        OverlayAdded = 151,
        Pay = 152,
        Persistent = 153,
        /// <summary>
        /// Pick and pick, like ShowStart and Showstart further down, are distinct members with
        /// their own codes, so the exact case of a stored name decides which one it maps to.
        /// </summary>
        Pick = 154,
        pick = 155,
        PICKED = 156,
        PickGameGoesNextDialog = 157,
        PICKING_ONCE = 158,
        PickItem = 159,
        PicksComplete = 160,
        PlayAction = 161,
        PlayCommonMessage = 162,
        PlayMovie = 163,
        PlayWheelMessage = 164,
        PointerCancel = 165,
        PointerDown = 166,
        PopupStateUpdated = 167,
        PostSlotResult = 168,
        PostSlotWin = 169,
        PreRoundStart = 170,
        Prize = 171,
        ProgressiveBonusBigWin = 172,
        ProgressiveBonusBoostActivated = 173,
        ProgressiveBonusBoostSelected = 174,
        ProgressiveBonusStopWheel = 175,
        ProgressRestoreState = 176,
        ProtoUserSelection = 177,
        ProtoUserSelectionRevert = 178,
        ReplayAfterStop = 179,
        Response = 180,
        RestartMessage = 181,
        RestoreAction = 182,
        RestoreAnim = 183,
        RestoreBaseGame = 184,
        RestoreBonus = 185,
        RestoreEmptyBonus = 186,
        RestoreFinish = 187,
        RestoreFreeRound = 188,
        RestoreGameBonus = 189,
        RestoreInitMessage = 190,
        RestoreItems = 191,
        RestorePick = 192,
        RestorePicks = 193,
        RestoreSave = 194,
        RestoreSelection = 195,
        RestoreState = 196,
        RestoreWheel = 197,
        RestoreWinChoise = 198,
        Restoring = 199,
        RestoringBoard = 200,
        RestoringPreviusData = 201,
        RestoringRound = 202,
        RestoringSelection = 203,
        RestoringState = 204,
        RestoringStep = 205,
        Result = 206,
        ResultIcon1 = 207,
        ResultIcon3 = 208,
        ResultWin = 209,
        RevealAll = 210,
        RiseJackpot = 211,
        Round = 212,
        RoundEnd = 213,
        RoundNextResult = 214,
        RoundWinAmountResult = 215,
        SecondRoundIdle = 216,
        Select = 217,
        Selected = 218,
        Selection = 219,
        SelectionComplete = 220,
        SelectionReady = 221,
        SendBigWinUpdate = 222,
        Session = 223,
        SetWinMinimum = 224,
        Show = 225,
        ShowLastRound = 226,
        ShowMegaWin = 227,
        ShowMessage = 228,
        ShowNextRound = 229,
        ShowNotSelected = 230,
        ShowReminder = 231,
        ShowStart = 232,
        Showstart = 233,
        ShowUpdate = 234,
        ShowWin = 235,
        ShowWinAll = 236,
        SilentWin = 237,
        SpesialSymbol1 = 238,
        SpesialSymbol3 = 239,
        SpesialSymbol4 = 240,
        SplicingSound = 241,
        SSMR = 242,
        Standard = 243,
        StartAction = 244,
        StartBonus = 245,
        StartBonus1 = 246,
        StartBonus2 = 247,
        StartBonus3 = 248,
        StartBonusRound = 249,
        StartGame = 250,
        StartMessage = 251,
        StartMiniGameBonus = 252,
        StartRestore = 253,
        Success = 254,
        SuccessAndContinue = 255,
        SuccessAndEnd = 256,
        TakeBonus = 257,
        ToEnableButtons = 258,
        ToMinigameStart = 259,
        ToShowLosesOnReels = 260,
        ToShowWinsOnReels = 261,
        TransactionStarted = 262,
        TypeChoice = 263,
        UnveilMultipliers = 264,
        Update = 265,
        UpdateSelection = 266,
        UserPicksChange = 267,
        UserSelection = 268,
        UserWin = 269,
        USUAL = 270,
        ValueSelected = 271,
        WheelStopped = 272,
        WheelUpgrade = 273,
        WildAbilitySelection = 274,
        Win100To200X = 275,
        WIN_PROGRESSIVE = 276,
        WinAll = 277,
        WinBonus = 278,
        WinBonusGame = 279,
        WinChoise = 280,
        WinEnd = 281,
        WinInformation = 282,
        WinInformationR2 = 283,
        WinMultiplyMinigame = 284,
        WinNext = 285,
        WorkRestore = 286,
        /// <summary>
        /// Only these last two members have no explicit value, so C# numbers them on from the
        /// previous one: WorkRestore is 286, making DistributedCollect 287 and DistributedFinish
        /// 288. Adding a member right after WorkRestore would shift both codes.
        /// </summary>
        DistributedCollect,
        DistributedFinish
    }

    /// <summary>
    /// Fields common to every message the engine handles, including whether it restores saved
    /// state.
    /// </summary>
    public interface IMessageCore
    {
        /// <summary>
        /// Every member has a setter, so any code holding the reference can change the flags and
        /// the result after the message is built.
        /// </summary>
        bool IsRestore { get; set; }
        MessageResult Result { get; set; }
        /// <summary>
        /// A class implementing INextRoundMessage must supply both this Name and the one declared
        /// there; a single public property implements both and makes them share a value, while
        /// explicit implementation lets them differ.
        /// </summary>
        string Name { get; set; }
        bool Force { get; set; }
    }

    /// <summary>
    /// Tells the mini-game which round to load next and whether to play its start and finish
    /// animations.
    /// </summary>
    public interface INextRoundMessage : IMessageCore
    {
        int Index { get; set; }
        /// <summary>
        /// Hides IMessageCore.Name, so the value read depends on which interface the caller uses.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// The referenced round message has its own IsRestore, Result, Name and Force, separate
        /// from those on this next-round message; setting one pair does not set the other through
        /// this contract.
        /// </summary>
        IRoundMessage RoundMessage { get; set; }
        /// <summary>
        /// The two animation flags are independent booleans, so a round can be loaded with only its
        /// start animation, only its finish animation, both or neither.
        /// </summary>
        bool PlayStartAnimation { get; set; }
        bool PlayFinishAnimation { get; set; }
    }

    /// <summary>
    /// Kept apart from IMessageCore so the share flag is added only where a type asks for it;
    /// IRoundMessage is the one type here that takes it.
    /// </summary>
    public interface ISharingMessage
    {
        bool IsShare { get; set; }
    }

    /// <summary>
    /// Payload of one round result: win amounts, picks, selection, states and dynamic actions.
    /// </summary>
    public interface IRoundMessage : IMessageCore, ISharingMessage
    {
        /// <summary>
        /// Win amounts are long, so values beyond the int range fit without overflow.
        /// </summary>
        long TotalWin { get; set; }
        long SelectedValue { get; set; }

        /// <summary>
        /// Both value sequences hold object, so readers must cast each element to its real type
        /// before using it.
        /// </summary>
        IEnumerable<object> OtherValues { get; set; }
        IEnumerable<object> AllValues { get; set; }

        /// <summary>
        /// Picks is an int with no range check in this contract, so zero or negative counts are not
        /// ruled out here.
        /// </summary>
        int Picks { get; set; }
        /// <summary>
        /// When true, Picks is taken from this message rather than worked out by the round.
        /// </summary>
        bool SetPicksManually { get; set; }

        SelectionEventArgs SelectionArgs { get; set; }

        /// <summary>
        /// Looks a value up by its string name and returns object, so the caller casts it; the
        /// result for an unknown name is left to the implementer.
        /// </summary>
        object GetPropertyValue(string paramName);

        /// <summary>
        /// Returns an IRoundMessage, which lets calls be chained, as in msg.SetValue("a",
        /// 1).SetValue("b", 2); whether each call returns the same instance depends on the
        /// implementer.
        /// </summary>
        IRoundMessage SetValue(string key, object value);

        /// <summary>
        /// Marks the value at the given index as the one the player selected.
        /// </summary>
        void ApplySelection(int index);

        /// <summary>
        /// Returns the selection as object, so the caller must know its concrete type to use it.
        /// </summary>
        object GetSelection();

        /// <summary>
        /// Getter only, so code using the interface cannot replace the dictionary, but it can still
        /// add or remove actions in the one it gets back.
        /// </summary>
        Dictionary<string, Monosyne.Actions.AbstractAction> DynamicActions { get; }

        /// <summary>
        /// States is set as a whole sequence; assigning it replaces every state at once rather than
        /// adding one.
        /// </summary>
        IEnumerable<string> States { get; set; }
        bool IsRemoveFromDelayRounds { get; set; }
    }
}
