using System.Collections.Generic;
using TelmeRia.Slot.Components.ProgressPanel;

namespace TelmeRia.Slot.Slot.Slot129.ProgressPanel
{
    /// <summary>
    /// Progress panel that counts the progression icons and shows them on the Slot129 view.
    /// </summary>
    internal class Slot129ProgressPanel : ProgressPanel<Slot129ProgressPanelView>
    {
        public Slot129ProgressPanel(Slot129ProgressPanelView view, IList<int> progressIcons) : base(view, progressIcons)
        {
        }
    }
}
