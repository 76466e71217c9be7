/*
 * Places a mega symbol's scene node on the reel grid and keeps its draw order in step with its
 * size, reel and line. Each setter stores its value and then moves or reorders the Scene supplied
 * by the derived class, so Scene must be non-null before any setter runs.
 */
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Control
{
    internal abstract class Slot272MegaSymbolControlBase
    {
        private readonly Vector2D _symbolSize;

        private const int DrawOrderBaseValue = 10;
        private const int DrawOrderMultiplier = 1000;

        private int _size;
        private int _reel;
        private int _line;

        public int Size
        {
            get => _size;
            set => SetSize(value);
        }

        public int Reel
        {
            get => _reel;
            set => SetReel(value);
        }

        public int Line
        {
            get => _line;
            set => SetLine(value);
        }

        public abstract AbstractNode Scene { get; }

        public Slot272MegaSymbolControlBase(Vector2D symbolSize)
        {
            _symbolSize = symbolSize;
        }

        private void SetSize(int size)
        {
            _size = size;
            UpdateDrawOrder();
        }

        private void SetReel(int reel)
        {
            _reel = reel;
            // Reel moves only X, in whole symbol widths, and keeps Y, so Reel and Line can be set
            // in either order.
            Scene.TransformModel.Position = new Vector2D(_symbolSize.X * reel, Scene.TransformModel.Position.Y);
            UpdateDrawOrder();
        }

        private void SetLine(int line)
        {
            _line = line;
            Scene.TransformModel.Position = new Vector2D(Scene.TransformModel.Position.X, _symbolSize.Y * line);
            UpdateDrawOrder();
        }

        private void UpdateDrawOrder()
        {
            Scene.DrawOrder = DrawOrderMultiplier * (DrawOrderBaseValue - Size) + Reel * Line + Reel + Line;
        }
    }
}
