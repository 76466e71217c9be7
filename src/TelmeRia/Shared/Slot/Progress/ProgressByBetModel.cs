/*
 * Per-bet progress data: each item pairs a bet amount with a progress Value and Size, and the
 * model looks items up by bet.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Models;

namespace TelmeRia.Shared.Slot.Progress
{
    public class ProgressByBetItemModel : BetItemModel
    {
        public int Value { get; }
        public int Size { get; }

        public ProgressByBetItemModel(double betValue, int value, int size) : base(betValue)
        {
            Value = value;
            Size = size;
        }
    }

    public class ProgressByBetModel
    {
        public IList<ProgressByBetItemModel> Items { get; }
        /// <summary>
        /// Builds a new list of bet values on every access.
        /// </summary>
        public IList<double> ItemsBets => Items.Select(i => i.BetValue).ToList();

        public ProgressByBetModel(IList<ProgressByBetItemModel> items)
        {
            Items = items;
        }

        public bool TryGetItem(double betValue, out ProgressByBetItemModel result)
        {
            // Matches with exact double equality rather than BetEquals, and returns the first
            // matching item.
            var modelItem = Items.FirstOrDefault(i => i.BetValue.Equals(betValue));
            if (modelItem != null)
            {
                result = modelItem;
                return true;
            }
            result = null;
            return false;
        }
    }
}
