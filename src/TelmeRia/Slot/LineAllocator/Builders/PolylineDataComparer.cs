/*
 * Orders line entries by ascending point count, so that in BuildLines the lines with fewer points
 * are corrected first.
 */
using System;
using System.Collections.Generic;
using Monosyne.Polyline;

namespace TelmeRia.Slot.LineAllocator.Builders
{
    internal class PolylineDataComparer : IComparer<Tuple<int, PolylinePoints>>
    {
        public int Compare(Tuple<int, PolylinePoints> one, Tuple<int, PolylinePoints> another)
        {
            return one.Item2.Points.Length - another.Item2.Points.Length;
        }
    }
}
