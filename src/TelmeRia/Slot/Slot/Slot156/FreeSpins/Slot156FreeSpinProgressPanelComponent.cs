/*
 * Hosts the free-spin progress panel in the game. The panel loads from the pb_fs scene. It is
 * locked when the base game starts, and when free spins start it is unlocked and filled from
 * ProgressiveState without animation. The component also finds the last-free-spin tooltip during
 * Initialize and shows it when the spin result reports exactly one free spin left. When a long
 * free spin is triggered, it holds the footer in its busy-stop state while the dynamites fall,
 * then resumes the game state machine.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene.V3;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Scene;
using Monosyne.Scene.V3.Vm;
using Slots.Common;
using Event = Monosyne.Events.Event;

namespace TelmeRia.Slot.Slot.Slot156.FreeSpins
{
    internal class Slot156FreeSpinProgressPanelComponent : Slot156ProgressPanelComponent<Slot156FreeSpinProgressPanel>
    {
        protected override string ProgressPanelSceneName => "slot/pb_fs.object";  
        
        private Slot156GameStateMachine<SpinResponse> _stateMachine;
        private ControlNode _lastFreeSpinTooltip;
        
        public Slot156FreeSpinProgressPanelComponent(Slot156FreeSpinProgressPanel progressPanel, ISlotBonus progressBonus)
        : base(progressPanel, progressBonus) { }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // Keeps the Slot156 state machine in _stateMachine while returning it through the base
            // interface.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot156GameStateMachine<SpinResponse>>();
        }
        
        public override void Initialize()
        {
            base.Initialize();

            // The tooltip is looked up here, so the handlers that use it need Initialize to have
            // run first.
            _lastFreeSpinTooltip = MachineEnvironment.GameScene.FindById<ControlNode>("last_fs_tooltip");
        }
        
        private void OnFreeSpinToMakeRequestFinished()
        {
            if (SpinResult.freeSpins == 1)
            {
                _lastFreeSpinTooltip.PostStateMachineEvent("show");
            }
        }
        
        private async void OnMakeRequestToLongFreeSpinTriggered(Event obj)
        {
            MachineEnvironment.Footer.ToBusyStop();

            // Resume is called only after the whole dynamite sequence has finished, so the state
            // machine does not go on while that sequence plays.
            await _progressPanel.FallDynamites();

            GameStateMachine.Resume();
        }

        protected override void OnBaseGameStarted(SpinResponse spinResponse) {
            _progressPanel.SetLock(true);
        }

        protected override void OnFreeSpinsStarted(SpinResponse spinResponse)
        {
            _progressPanel.SetLock(false);
            
            _progressPanel.InitProgress(ProgressiveState.currentProgress, ProgressiveState.progressiveSize, ProgressiveState.coinsPrizePool);
        }
    }
}
