/*
 * Abstract base for the separate bonus variants of minigame 196. It stores the bet, config,
 * engine, restore list and resource manager supplied by the host, plus delegates for reading the
 * host's bonus state and building and handling selections. Subclasses implement start, restore and
 * response conversion. The shared GetFinishMessage builds the finish round from the response
 * totals.
 */
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.SlotCommon.Slot196;
using Monosyne.Ext;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;

namespace TelmeRia.Minigame.MiniGame196
{
    public abstract class MiniGameBase<TBonusResponse> : ISeparatedMiniGame<TBonusResponse>
        where TBonusResponse : BonusLevelResponse
    {
        public abstract bool IsIdleAnimationSupported { get; }

        protected double Bet { get; }

        protected Slot196Config CustomConfig { get; }

        protected IMiniGame MiniGameEngine { get; }

        /// <summary>
        /// Holds the same list instance the caller passed in, so items a variant adds are visible
        /// to the caller.
        /// </summary>
        protected List<IMessageCore> RestoreMessages { get; }

        protected MinigameResourceManager ResourceManager { get; }

        private Func<BonusState> BonusGameStateFunc { get; }

        /// <summary>
        /// Calls the host delegate on every read rather than caching, so it reflects the host's
        /// current state.
        /// </summary>
        protected BonusState BonusGameState
        {
            get { return BonusGameStateFunc(); }
        }

        protected Func<int, SelectionEventArgs> GetSelectionArgs { get; }

        protected Action<object, SelectionEventArgs> OnUserSelection { get; }

        public MiniGameBase(
            double bet, 
            Slot196Config config, 
            IMiniGame miniGameEngine, 
            List<IMessageCore> restoreMessages, 
            MinigameResourceManager resourceManager,
            Func<BonusState> bonusGameStateFunc,
            Func<int, SelectionEventArgs> getSelectionArgsFunc,
            Action<object, SelectionEventArgs> onUserSelectionFunc)
        {
            Bet = bet;
            CustomConfig = config;
            MiniGameEngine = miniGameEngine;
            RestoreMessages = restoreMessages;
            ResourceManager = resourceManager;
            BonusGameStateFunc = bonusGameStateFunc;
            GetSelectionArgs = getSelectionArgsFunc;
            OnUserSelection = onUserSelectionFunc;
        }

        public virtual IRoundMessage GetFinishMessage(TBonusResponse response, string formula = null)
        {
            var finishMessage = new RoundMessage(MessageResult.Initialization);
            // A formula is computed only when the caller passes null or empty. For example,
            // GetFinishMessage(response) derives it from totalWin and totalbet.
            if (string.IsNullOrEmpty(formula))
            {
                formula = BonusHelper.GetFinishFormula(response.totalWin, response.totalbet);
            }
            finishMessage.SetValue("FinishFormula", formula);
            // The total win is sent as comma-separated text.
            finishMessage.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedString());
            return finishMessage;
        }

        public abstract void InitializeStartMessage(IRoundMessage initMessage, TBonusResponse response);

        public abstract INextRoundMessage CreateRestoreMessages(TBonusResponse restore);

        public abstract IEnumerable<IMessageCore> ConvertResponseToMessage(TBonusResponse response, int localSelection);
    }
}
