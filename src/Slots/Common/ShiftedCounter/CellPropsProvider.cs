using System.Collections.Generic;

namespace Slots.Common.ShiftedCounter
{
    /// <summary>
    /// How wide each symbol of a counter line is, as a share of the cell width: the default kerning for every
    /// symbol (separators take half of it), less the shift set for a symbol, e.g. a narrow '1'.
    /// </summary>
    public class CellPropsProvider
    {
        private readonly Dictionary<char, float> _cellShifts = new Dictionary<char, float>();
        private float _defaultKerning = 1f;

        public CellPropsProvider WithDefaultKerning(float kerning)
        {
            _defaultKerning = kerning;
            return this;
        }

        /// <summary>Takes the share of the cell width off the room the symbol takes.</summary>
        public CellPropsProvider WithCellShift(char symbol, float shift)
        {
            _cellShifts[symbol] = shift;
            return this;
        }

        /// <summary>The room the symbol takes in the line; e.g. cells 40 wide, kerning 1: a digit 40, a comma 20,
        /// a '1' shifted by 0.15 takes 34.</summary>
        public float GetCellWidth(char symbol, float cellWidth)
        {
            _cellShifts.TryGetValue(symbol, out var shift);
            var kerning = char.IsPunctuation(symbol) ? _defaultKerning / 2 : _defaultKerning;
            return cellWidth * (kerning - shift);
        }
    }
}
