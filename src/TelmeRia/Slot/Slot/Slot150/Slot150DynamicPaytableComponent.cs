/*
 * Writes each mini-slot win amount on the paytable as the multiplier at that index times the bet
 * manager's FeatureValue, formatted with comma separators.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot118;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot150
{
    internal class Slot150DynamicPaytableComponent : Slot118DynamicPaytableComponent
    {
        public Slot150DynamicPaytableComponent(StartGameResponse startGame, System.Tuple<int, int>[] paytableMulitipliersIndexes)
            : base(startGame, paytableMulitipliersIndexes)
        {
        }

        protected override void SetMinBoxText(int index, int item)
        {
            // The node id uses index minus item. For example, index 5 with item 2 targets
            // "minislot_win_3", while the multiplier still comes from position 5.
            var boxText = Paytable.FindById($"minislot_win_{index - item}");
            var value = _multipliers.ElementAt(index) * _betManager.FeatureValue;

            boxText.GetFormattedTextLine().Text = value.ToCommaSeparatedString();
        }
    }
}
