/*
 * Creates bonus processors for the in-game bonus controller and holds the recovery hook they
 * share. Every Create call builds a new Slot190InGameBonusProcessor from the machine environment's
 * services and cancellation token, a new ActionLauncher on the frame pulse, and the win effect
 * settings given at construction. The BonusRecovery listener resets the single
 * OnceDisposableAwaiter that every processor receives, so the recovery awaiter from the event
 * reaches the processors through that shared object.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.LockItLink.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine.Entities;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Utils;


namespace TelmeRia.Slot.Slot.Slot190.InGameBonus
{
    internal class Slot190InGameProcessorFactoryComponent:
        ListenerSlotComponent,
        IInGameProcessorFactory<IRectStackItemAnimationController, Slot190BonusResult>,
        IListener<LockItLinkEvents.BonusRecovery>
    {
        private readonly Slot190FakeReelSelector _fakeReelSelector;
        private readonly IReelsEffect _winEffect;
        private readonly int _winEffectOverlay;
        private readonly int _bonusWinDelay;
        /// <summary>
        /// There is one instance per component; it is handed to every processor and reset, never
        /// replaced, because the field is readonly.
        /// </summary>
        private readonly OnceDisposableAwaiter _recoveryAwaiter = new OnceDisposableAwaiter();

        public Slot190InGameProcessorFactoryComponent(Slot190FakeReelSelector fakeReelSelector, IReelsEffect winEffect, int winEffectOverlay, int bonusWinDelay)
        {
            _fakeReelSelector = fakeReelSelector;
            _winEffect = winEffect;
            _winEffectOverlay = winEffectOverlay;
            _bonusWinDelay = bonusWinDelay;
        }

        public IInGameBonusProcessor<IRectStackItemAnimationController, Slot190BonusResult> Create(MinigameStartParams startParams)
        {
            // Each call builds a fresh processor and a fresh launcher, and both are tied to the
            // environment's cancellation source.
            return new Slot190InGameBonusProcessor(
                MachineEnvironment.SlotRequestFacade,
                MachineEnvironment.GameService,
                MachineEnvironment.EventAggregator,
                startParams,
                MachineEnvironment.CancellationTokenSource.Token,
                _fakeReelSelector,
                new ActionLauncher(MachineEnvironment.SlotsGame.FramePulse, MachineEnvironment.CancellationTokenSource),
                _winEffect,
                _winEffectOverlay,
                _bonusWinDelay,
                _recoveryAwaiter);
        }

        public void Handle(LockItLinkEvents.BonusRecovery message)
        {
            // Takes the awaiter carried by the message; the object itself stays the same, so the
            // reference the processors already hold still points to it.
            _recoveryAwaiter.Reset(message.Awaiter);
        }
    }
}
