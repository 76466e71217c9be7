/*
 * Starts the wheel bonus when a spin enters the scatter step. It acts only when the spin's
 * minigame id is in the bonus's list and freeSpinModeId is -1. It announces the scatter and an
 * open popup, waits briefly and runs the bonus. It then stops the reel animations, applies the
 * result and announces the scatter's end. A cancellation at any await ends the handler silently,
 * without the finish message.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne;
using System;
using System.Linq;
using System.Threading;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot148.Scatter
{
    internal class Slot148WheelOfFortuneComponent : FreeSpinsOrMinigameScatterComponent
    {
        private const int BeforeStartWheelOfFortuneDelay = 1000;

        private readonly Slot148WheelOfFortuneBonus _bonus;
        private readonly IEventAggregator _eventAggregator;

        private CancellationTokenSource _cancellationTokenSource;

        public Slot148WheelOfFortuneComponent(Slot148WheelOfFortuneBonus scatterBonus, IEventAggregator eventAggregator)
            : base(scatterBonus)
        {
            _bonus = scatterBonus;
            _eventAggregator = eventAggregator;
        }

        public override void Initialize()
        {
            base.Initialize();
            _cancellationTokenSource = MachineEnvironment.CancellationTokenSource;
        }

        protected override async void ScatterOnEntered()
        {
            if (!_bonus.BonusIds.Contains(SpinResult.minigameId) || SpinResult.freeSpinModeId != -1)
                return;

            try
            {
                // The messages are not awaited, so the delay below starts at once.
                _eventAggregator.SendMessageAsync<SlotEvents.ScatterInResult>();
                _eventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();
                // Pause of 1000 before the bonus starts, cancellable through the machine's token.
                await GameTimer.Wait(BeforeStartWheelOfFortuneDelay,
                    token: _cancellationTokenSource.Token);

                var progress = await _bonus.Run(SpinResult);
                MachineEnvironment.ReelEngine.StopAllAnimations();
                ProcessResult(progress);

                _eventAggregator.SendMessageAsync<SlotEvents.ScatterIsFinished>();
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }
    }
}
