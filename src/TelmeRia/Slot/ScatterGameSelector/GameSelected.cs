using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.ScatterGameSelector
{
    /// <summary>
    /// The outcome of a scatter pick: every option the server revealed, the one the player took,
    /// what kind of feature it gives and its win.
    /// </summary>
    public class GameSelected
    {
        public List<ScatterInfo> ScatterInfos { get; }

        public int SelectedIndex { get; }

        public ScatterInfo SelectedInfo => ScatterInfos[SelectedIndex];

        public FeaturedType Type { get; set; }

        public long TotalWin { get; set; }

        public GameSelected(List<ScatterInfo> scatterInfos, int selectedIndex)
        {
            ScatterInfos = scatterInfos;
            SelectedIndex = selectedIndex;
        }
    }
}
