/*
 * Builds the scrolling digit line for a jackpot counter. A sample text node serves as a template:
 * the provider clones it JackpotDigitsBufferSize times into the holder container. It then wraps
 * those clones in a LineCells, together with the holder and sample sizes, the configured shift
 * duration and the cell properties.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.ShiftedCounter;

namespace TelmeRia.Slot.Slot.Slot286.Jackpot
{
    public class Slot286JackpotCounterProvider : ISlot286JackpotCounterProvider
    {
        private readonly Slot286CellPropsProvider _cellPropsProvider;
        private readonly Slot286JackpotConfig _jackpotConfig;


        public Slot286JackpotCounterProvider
        (
            Slot286JackpotConfig jackpotConfig,
            Slot286CellPropsProvider cellPropsProvider
        )
        {
            _jackpotConfig = jackpotConfig;
            _cellPropsProvider = cellPropsProvider;
        }

        private List<BitmapTextNode> GetCountingLineTextFields(BitmapTextNode sample, ContainerNode holder)
        {
            var symbols = new List<BitmapTextNode>();
            // With the default buffer size of 50, fifty text nodes are created and added to the
            // holder, each copying the sample's font and bounding rect.
            for (var i = 0; i < _jackpotConfig.JackpotDigitsBufferSize; i++)
            {
                var symbol = new BitmapTextNode(sample.Game, sample.ContentManager) {FontName = sample.FontName};
                symbol.BoundingRect = sample.BoundingRect;
                holder.AddChild(symbol);
                symbols.Add(symbol);
            }

            return symbols;
        }

        public LineCells BuildCountingLine(BitmapTextNode sample, ContainerNode holder)
        {
            var symbols = GetCountingLineTextFields(sample, holder);
            return new LineCells(holder.BoundingRect.Size(), sample.BoundingRect.Size(), _jackpotConfig.JackpotShiftDuration, symbols, _cellPropsProvider.GetCellPropsProvider());
        }
    }
}
