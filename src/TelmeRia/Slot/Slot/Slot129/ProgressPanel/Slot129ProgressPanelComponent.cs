using TelmeRia.Slot.Components.ProgressPanel;

namespace TelmeRia.Slot.Slot.Slot129.ProgressPanel
{
    /// <summary>
    /// Drives the Slot129 progress panel through the spins and starts its bonus.
    /// </summary>
    internal class Slot129ProgressPanelComponent : ProgressPanelComponent<Slot129ProgressPanel>
    {
        public Slot129ProgressPanelComponent(Slot129ProgressPanel progressPanel, ISlotBonus progressBonus)
            : base(progressPanel, progressBonus)
        {
        }
    }
}
