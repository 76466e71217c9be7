/*
 * Runs slot 135's progress panel with the slot 129 panel view. The panel is locked when a free
 * spin with a non-empty FreeSpins list is entered, and unlocked when free spins end. The progress
 * bonus runs when the result asks for it, and the state machine resumes at slot start if the last
 * spin was a scatter. The reported state is a copy of the first progressive state, with its
 * progress taken from the second state modulo 100.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot129.ProgressPanel;
using Slots.Common.API.Model.Machine;
using System.Linq;
using System.Reflection;

namespace TelmeRia.Slot.Slot.Slot135.ProgressBonus
{
    class Slot135ProgressPanelComponent : ProgressPanelComponent<Slot129ProgressPanel>
    {
        const int SecondProgressSize = 100;

        private ProgressiveState _progressiveState = new ProgressiveState();

        protected override ProgressiveState ProgressiveState
        {
            get 
            {
                // MemberwiseClone, called through reflection, makes a shallow copy, so setting
                // currentProgress does not touch the state held in SpinResult. progressiveStates
                // needs at least two entries.
                _progressiveState = (ProgressiveState)typeof(object)
                    .GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(SpinResult.progressiveStates.First(), null);
                // For example, a second-state progress of 237 shows as 37.
                _progressiveState.currentProgress = SpinResult.progressiveStates[1].currentProgress % SecondProgressSize;
                return _progressiveState;
            }
        }

        public Slot135ProgressPanelComponent(Slot129ProgressPanel progressPanel, ISlotBonus progressBonus)
            : base(progressPanel, progressBonus){}

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.FreeSpin.ParamedEntered += PanelLock;
            GameStateMachine.EndOfFreeSpins.ParamedEntered += UnlockPanel;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.FreeSpin.ParamedEntered -= PanelLock;
                GameStateMachine.EndOfFreeSpins.ParamedEntered -= UnlockPanel;
            }
            
            base.Unsubscribe();
        }

        public override void OnSlotStarted()
        {
            if (SpinResult.scatter)
            {
                GameStateMachine.Resume();
            }
        }

        protected override async Task ProgressBonus(ProgressResult progressResult, ProgressiveState progressiveDto)
        {
            if (progressResult.IsBonus)
            {
                ProcessBonusResult(await _progressBonus.Run(SpinResult));
                // A full bar is reset to zero before the panel shows that the bonus has finished.
                if (progressiveDto.currentProgress == progressiveDto.progressiveSize) progressiveDto.currentProgress = 0;
                _progressPanel.BonusFinished(SpinResult, progressiveDto);
            }
        }

        void UnlockPanel(SpinResponse current, SpinResponse previous)
        {
            _progressPanel.SetLock(false);
        }

        void PanelLock(SpinResponse current, SpinResponse previous)
        {
            if(current.FreeSpins != null && current.FreeSpins.Count != 0)
            {
                _progressPanel.SetLock(true);
            }
        }

        /// <summary>
        /// This body is empty, so no win message is sent.
        /// </summary>
        protected override void SendWinMessage() { }
    }
}
