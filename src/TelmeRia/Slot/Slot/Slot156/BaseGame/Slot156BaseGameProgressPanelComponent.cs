using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.ProgressPanel;

namespace TelmeRia.Slot.Slot.Slot156.BaseGame
{
    /// <summary>
    /// Links the base game progress panel to the slot state, as its free-spin sibling does the other
    /// way round: the panel is locked while free spins run and unlocked in the base game. Its scene is
    /// named after the free-spin panel's "slot/pb_fs.object" (this build's own name: no part names it).
    /// </summary>
    internal class Slot156BaseGameProgressPanelComponent : Slot156ProgressPanelComponent<Slot156BaseGameProgressPanel>
    {
        protected override string ProgressPanelSceneName => "slot/pb.object";

        public Slot156BaseGameProgressPanelComponent(Slot156BaseGameProgressPanel progressPanel, ISlotBonus progressBonus)
            : base(progressPanel, progressBonus)
        {
        }

        protected override void OnBaseGameStarted(SpinResponse spinResponse)
        {
            _progressPanel.SetLock(false);
        }

        protected override void OnFreeSpinsStarted(SpinResponse spinResponse)
        {
            _progressPanel.SetLock(true);
        }
    }
}
