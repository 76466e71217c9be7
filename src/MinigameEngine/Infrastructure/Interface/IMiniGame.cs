/*
 * Declares the mini-game contract, which runs a sequence of rounds. It is started from an initial
 * next-round message plus optional further messages, and it reports round readiness, round
 * loading, user selections and the game's end through events. CurrentRound, CurrentRoundIndex and
 * LastRoundIndex expose progress, while IsBusy reports whether it is occupied.
 */
using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IMiniGame : IDisposable
    {
        /// <summary>
        /// Occurs when round is ready.
        /// </summary>
        event EventHandler<RoundReadyEventArgs> OnRoundReady;
        
        event EventHandler<IGameMessage> OnGameEnded;

        /// <summary>
        /// Occurs when User selects a button.
        /// </summary>
        event EventHandler<SelectionEventArgs> OnUserSelection;

        event EventHandler OnRoundLoaded;

        IRound CurrentRound { get; }
        int CurrentRoundIndex { get; }
        int LastRoundIndex { get; }

        /// <summary>
        /// messages defaults to null, so a caller may start with only the initial message.
        /// </summary>
        void Start(INextRoundMessage initMessage, IEnumerable<IMessageCore> messages = null);
        void Stop();
        void Pause(bool pause);
        void ProceedMessage(IMessageCore message, bool forse = false);
        void LoadRound(INextRoundMessage initMessage, bool isDisplayNextRound);
        SelectionInfo GetSelectionInfo(int i);
        bool IsBusy { get; }
    }
}
