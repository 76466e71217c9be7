/*
 * Wraps one bitmap text node as a single-character cell. It exposes the text, position, visibility
 * and a width that halves for punctuation, and moves the node up by one text height over a fixed
 * duration.
 */
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using static Monosyne.Ext.ActionHelpers;

namespace TelmeRia.Slot.Slot.Slot101.Jackpot
{
    internal class Slot101SymbolCell
    {
        private readonly BitmapTextNode _textNode;
        private readonly int _shiftDuration;
        private char _symbol;

        public char Text
        {
            get => _symbol;
            set
            {
                _symbol = value;
                _textNode.TextLineRenderer.Text = _symbol.ToString();
            }
        }

        public Vector2D Position
        {
            get => _textNode.TransformModel.Position;
            set => _textNode.TransformModel.Position = value;
        }

        public bool IsPunctuation => char.IsPunctuation(_symbol);

        public bool Visible
        {
            get => _textNode.Visible;
            set => _textNode.Visible = value;
        }

        public Size Size
        {
            get
            {
                var rect = _textNode.BoundingRect;
                // Punctuation counts as half its rendered width, truncated, so a 25 px comma gives
                // 12. Slot101LineCells advances its layout by this width.
                return new Size(IsPunctuation ? (int)(rect.Width * 0.5) : rect.Width, rect.Height);
            }
        }

        public Task ShiftAsync()
        {
            // The target is one bounding-box height above the current position, measured when the
            // shift starts. The returned task is the one from MoveAsync.
            var nextRowPos = new Vector2D(Position.X, Position.Y - _textNode.BoundingRect.Height);
            return _textNode.MoveAsync(nextRowPos, _shiftDuration);
        }

        public Slot101SymbolCell(BitmapTextNode textNode, int shiftDuration)
        {
            _textNode = textNode;
            _shiftDuration = shiftDuration;
        }
    }
}
