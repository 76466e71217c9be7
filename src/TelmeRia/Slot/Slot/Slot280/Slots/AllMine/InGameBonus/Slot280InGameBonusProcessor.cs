/*
 * Runs the in-game bonus for this slot on top of the Slot190 bonus flow. Jackpot wins go through
 * the Slot280 jackpot controller, and ending the bonus does nothing. The factory hands out
 * processors through an injected delegate, so each Create call builds one from the given start
 * parameters.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.Slot.Slot190.InGameBonus;
using TelmeRia.Slot.Slot.Slot280.Jackpot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.InGameBonus
{
    internal class Slot280InGameBonusProcessor : Slot190InGameBonusProcessor
    {
        private readonly Slot280JackpotController _jackpotController;

        /// <summary>
        /// The cancellation token is read from the stage that is current when the processor is
        /// constructed, so cancelling that stage cancels this bonus; a fresh OnceDisposableAwaiter
        /// is created for each processor.
        /// </summary>
        public Slot280InGameBonusProcessor(ISlotRequestFacade requestFacade, IGameService gameService,
            IEventAggregator eventAggregator, MinigameStartParams startParams, IStageHolder stageHolder,
            Slot190FakeReelSelector reelsSelector, ActionLauncher actionLauncher, IReelsEffect winEffect,
            Slot280JackpotController jackpotController, int effectsOverlay, int afterWinWaitDuration)
            : base(requestFacade, gameService,
                eventAggregator, startParams, stageHolder.CurrentStage.StageCancellationToken, reelsSelector,
                actionLauncher, winEffect, effectsOverlay, afterWinWaitDuration, new OnceDisposableAwaiter())
        {
            _jackpotController = jackpotController;
        }

        /// <summary>
        /// Passes the selected jackpot id and the processor's CancelToken to the jackpot controller
        /// and returns the amount it produces unchanged.
        /// </summary>
        protected override Task<long> GetJackpotWinAsync(SelectionResult selectionResult)
        {
            return _jackpotController.ProcessJackpotWinAsync(selectionResult.JackpotId, CancelToken);
        }

        /// <summary>
        /// Overrides the base end step with an already completed task, so ending the bonus here
        /// runs no further work.
        /// </summary>
        public override Task EndAsync()
        {
            return Task.CompletedTask;
        }
    }

    internal class Slot280InGameBonusProcessorFactory : IInGameProcessorFactory<IRectStackItemAnimationController, Slot190BonusResult>
    {
        private readonly Func<MinigameStartParams, IInGameBonusProcessor<IRectStackItemAnimationController, Slot190BonusResult>> _processorFactory;

        public Slot280InGameBonusProcessorFactory(Func<MinigameStartParams, IInGameBonusProcessor<IRectStackItemAnimationController, Slot190BonusResult>> processorFactory)
        {
            _processorFactory = processorFactory;
        }

        public IInGameBonusProcessor<IRectStackItemAnimationController, Slot190BonusResult> Create(MinigameStartParams startParams)
        {
            return _processorFactory(startParams);
        }
    }
}
