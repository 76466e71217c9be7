using System;
using System.Collections.Generic;

namespace MinigameEngine.Infrastructure.Messaging
{
    /// <summary>
    /// Explicit values keep the numeric codes stable when results are stored or exchanged.
    /// </summary>
    public enum MessageResult
    {
        StartAnimation = 0,
        FinishAniamtion = 1,
        Any = 2,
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
        Remove = 13
    }

    /// <summary>
    /// Fields common to every message the engine handles, including whether it restores saved
    /// state.
    /// </summary>
    public interface IMessageCore
    {
        bool IsRestore { get; set; }
        MessageResult Result { get; set; }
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
        IRoundMessage RoundMessage { get; set; }
        bool PlayStartAnimation { get; set; }
        bool PlayFinishAnimation { get; set; }
    }

    public interface ISharingMessage
    {
        bool IsShare { get; set; }
    }

    /// <summary>
    /// Payload of one round result: win amounts, picks, selection, states and dynamic actions.
    /// </summary>
    public interface IRoundMessage : IMessageCore, ISharingMessage
    {
        long TotalWin { get; set; }
        long SelectedValue { get; set; }

        IEnumerable<object> OtherValues { get; set; }
        IEnumerable<object> AllValues { get; set; }

        int Picks { get; set; }
        /// <summary>
        /// When true, Picks is taken from this message rather than worked out by the round.
        /// </summary>
        bool SetPicksManually { get; set; }

        SelectionEventArgs SelectionArgs { get; set; }

        object GetPropertyValue(string paramName);

        void SetValue(string key, object value);

        /// <summary>
        /// Marks the value at the given index as the one the player selected.
        /// </summary>
        void ApplySelection(int index);

        object GetSelection();

        Dictionary<string, Monosyne.Actions.AbstractAction> DynamicActions { get; }

        IEnumerable<string> States { get; set; }
        bool IsRemoveFromDelayRounds { get; set; }
    }
}
