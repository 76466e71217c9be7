/*
 * Dims, resets, sets a long win amount and plays a win.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot240.Rapids {
    public interface IRapidLineAnimation {
        void Dim();
        void Reset();
        void SetWin(Int64 win);
        void Win();
    }
}
