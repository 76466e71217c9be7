/*
 * Treats symbols as equal when index, height and width match, hashing by ComplexIndex; used to
 * drop duplicate super symbols.
 */
using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot280.IconModel
{
    internal class Slot280SymbolEqualityComparer : IEqualityComparer<Symbol>
    {
        public bool Equals(Symbol x, Symbol y) => x.Index.Equals(y.Index) && x.Height.Equals(y.Height) && x.Width.Equals(y.Width);
        public int GetHashCode(Symbol obj) => obj.ComplexIndex;
    }
}
