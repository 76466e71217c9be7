/*
 * Gives starting points for animated objects: one object gets the given point, and a larger group
 * is scattered randomly within one symbol size of it on each axis.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot122.Progressive
{
    internal class Slot122MiceObjectsGenerator
    {
        private readonly Random _random;

        public Slot122MiceObjectsGenerator()
        {
            _random = new Random();
        }

        public List<Monosyne.Vector2D> GenerateMiceStartPositions(Monosyne.Vector2D startPosition, Monosyne.Vector2D symbolSize, int count)
        {
            if (count == 1)
                return new List<Monosyne.Vector2D> { startPosition };

            var positions = new List<Monosyne.Vector2D>();

            for (var i = 0; i < count; i++)
            {
                // Next(2 * width) returns 0 to 2*width-1, so for a width of 100 the offset runs
                // from -100 to 99.
                var offsetX = _random.Next((int)symbolSize.X * 2) - (int)symbolSize.X;
                var offsetY = _random.Next((int)symbolSize.Y * 2) - (int)symbolSize.Y;

                positions.Add(new Monosyne.Vector2D(startPosition.X + offsetX, startPosition.Y + offsetY));
            }

            return positions;
        }
    }
}
