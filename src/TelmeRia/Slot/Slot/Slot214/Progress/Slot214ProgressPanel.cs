/*
 * Non-generic progress panel fixed to Slot214ProgressPanelView, so components can keep panels in
 * one typed list.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    internal class Slot214ProgressPanel: Slot214ProgressPanel<Slot214ProgressPanelView>
    {
        public Slot214ProgressPanel(Slot214ProgressPanelView view, List<int> progressIcons) : base( view, progressIcons)
        {
        }
    }
}
