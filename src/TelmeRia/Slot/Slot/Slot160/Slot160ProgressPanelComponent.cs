/*
 * Progress panel for this slot, built on the puzzle panel and extended for respins.
 * GetStateMachineInternal fetches the respins state machine and keeps it in _stateMachine.
 * Subscribe then uses it to lock the panel when respins begin or are recovered, and to unlock it
 * at the end of respins outside free spins. Run does nothing while respins continue from an
 * earlier respin. A non-bonus progress result sends only the popup-closed message, and only when
 * no respins remain.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.MachineEnvironment;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.RespinsSlot;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot160
{
    using TelmeRia.Core.BaseGame.GameStateMachine;
    using TelmeRia.Shared.Slot.Events;
    using Slots.Common;

    internal class Slot160ProgressPanelComponent : PuzzleProgressPanelComponent
    {
        private IRespinsStateMachine<SpinResponse> _stateMachine;
        
        public Slot160ProgressPanelComponent(PuzzleProgressPanel progressPanel, ISlotBonus progressBonus) 
            : base(progressPanel, progressBonus, new PuzzleFeatureActivationFactory())
        {
        }
        
        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // Subscribe reads _stateMachine without a null check, so this must have run before
            // Subscribe.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }
        
        public override void Run(Awaiter<bool> awaiter)
        {
            // The current spin and the stop state's previous response both have respins left, so
            // the spin is inside a respin series and the panel is skipped.
            if (SpinResult.reSpinCount > 0 && GameStateMachine.Stop.PreviousResponse.ReSpinCount > 0)
            {
                return;
            }
            
            base.Run(awaiter);
        }

        protected override async Task ProgressBonus(ProgressResult progressResult, ProgressiveState progressiveDto)
        {
            if (progressResult.IsBonus)
            {
                await base.ProgressBonus(progressResult, progressiveDto);
            }
            else if (SpinResult.reSpinCount == 0)
            {
                MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            }
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            
            _stateMachine.BeginRespins.ParamedEntering += Respins_ParamedEntering;
            _stateMachine.RespinsRecovery.ParamedEntering += Respins_ParamedEntering;
            _stateMachine.EndOfRespins.ParamedEntering += EndOfRespins_ParamedEntering;
        }

        private void EndOfRespins_ParamedEntering(SpinResponse current, SpinResponse previous)
        {
            // During free spins the panel stays locked after respins end.
            if (!MachineEnvironment.SlotState.IsFreespins)
            {
                UnlockPanel(current);
            }
        }

        private void Respins_ParamedEntering(SpinResponse current, SpinResponse previous)
        {
            PanelLock(current);
        }

        public override void Unsubscribe()
        {
            // Unsubscribe may run before the state machine was fetched, so a null state machine is
            // allowed.
            if (_stateMachine != null)
            {
                _stateMachine.BeginRespins.ParamedEntering -= Respins_ParamedEntering;
                _stateMachine.RespinsRecovery.ParamedEntering -= Respins_ParamedEntering;
                _stateMachine.EndOfRespins.ParamedEntering -= EndOfRespins_ParamedEntering;
            }

            base.Unsubscribe();
        }
    }
}
