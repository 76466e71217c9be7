/*
 * Hooks the Slot112 progress panel and its bonus into the spin flow. Run updates the panel from
 * the current spin result, which feeds the spin's reSpinCount in as progress. On a bonus, Run runs
 * Slot112ProgressBonus and hands its prize to ProcessBonusResult; otherwise it sends a Win event.
 * Cancellation is swallowed, and the awaiter reference taken at the start is released on every
 * path.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Events;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Events;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Components;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot112.ProgressPanel
{
    internal class Slot112ProgressPanelComponent : ProgressPanelComponent<IProgressPanel,Slot112ProgressBonus>
    {
        private readonly IEventAggregator _eventAggregator;

        public Slot112ProgressPanelComponent(IEventAggregator eventAggregator, Components.ProgressPanel.IProgressPanel progressPanel, Slot112ProgressBonus progressBonus)
            : base(progressPanel, progressBonus)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// A new state is built on each read: isActive is always true and currentProgress is the
        /// spin's reSpinCount. For example, reSpinCount 6 makes the panel light step 6.
        /// </summary>
        protected override ProgressiveState ProgressiveState => new ProgressiveState
        {
            isActive = true,
            currentProgress = SpinResult.reSpinCount
        };

        public override void Initialize()
        {
            // The panel is initialized before the bonus, and both receive the same
            // MachineEnvironment.
            _progressPanel.Initialize(ProgressiveState, MachineEnvironment);
            _progressBonus.InitializeData(MachineEnvironment);
        }

        /// <summary>
        /// Subscribe and Unsubscribe do nothing, so this component reacts only through Run.
        /// </summary>
        public override void Subscribe()
        {
            
        }

        public override void Unsubscribe()
        {
            
        }

        /// <summary>
        /// As an async void method, Run cannot be awaited. It calls AddRef before the first await
        /// so that the caller's awaiter counts this work until Release runs.
        /// </summary>
        public async override void Run(Awaiter<bool> awaiter)
        {
            awaiter.AddRef();
            try
            {
                var bonusCheckResult = await _progressPanel.UpdateProgressAsync(SpinResult, ProgressiveState);
                // IsBonus comes from Slot112Helper in the panel, so the bonus runs only for spins
                // that carry the progressive mini-game.
                if (bonusCheckResult.IsBonus)
                {
                    var result = await _progressBonus.Run(SpinResult);
                    ProcessBonusResult(result);
                }
                else
                {
                    // The Win event carries the spin's win amount and free spins amount only when
                    // no bonus ran.
                    _eventAggregator.SendMessage(new SlotEvents.Win(SpinResult.winAmount, SpinResult.freeSpinsAmount));
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Release runs after success, after a swallowed cancellation and after any other
                // exception, which balances the earlier AddRef.
                awaiter.Release();
            }
        }

        protected override void ProcessBonusResult(ProgressBonusResult result)
        {
            // The balance update carries the prize, cast to long, together with the free spins
            // amount from CurrentResponse.
            _eventAggregator.SendMessage(new SlotEvents.UpdateUserBalance((long) result.ProgressivePrize, CurrentResponse.FreeSpinsAmount));
            // RespinEvents.End is sent without awaiting, so Resume is called without waiting for
            // its handlers.
            _eventAggregator.SendMessageAsync<RespinEvents.End>();
            GameStateMachine.Resume();
        }
    }
}
