using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Minigame.MiniGame154
{
    /// <summary>
    /// The crystals picked in the current pair: their board indexes and the amount they add together.
    /// </summary>
    public class ItemsInfo : List<ItemInfo>
    {
        public int LevelAmount => this.Sum(item => item.LevelAmount);

        public IEnumerable<int> SelectedIndexes => this.Select(item => item.Id);
    }
}
