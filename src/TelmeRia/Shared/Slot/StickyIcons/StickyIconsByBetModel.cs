using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.Slot.StickyIcons
{
    /// <summary>
    /// The sticky icons of every bet level that has some, looked up like the progress by bet.
    /// </summary>
    public class StickyIconsByBetModel
    {
        public IList<StickyIconsByBetItemModel> Items { get; }

        public IList<double> ItemsBets => Items.Select(i => i.BetValue).ToList();

        public StickyIconsByBetModel(IList<StickyIconsByBetItemModel> items)
        {
            Items = items;
        }

        public bool TryGetItem(double betValue, out StickyIconsByBetItemModel result)
        {
            result = Items.FirstOrDefault(i => i.BetValue.Equals(betValue));
            return result != null;
        }
    }
}
