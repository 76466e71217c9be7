using Monosyne;
using Monosyne.Scene.V3;

namespace Slots.Common.ShiftedCounter
{
    /// <summary>
    /// One symbol of a counter line, shown by a text node; Width is the room it takes in the line.
    /// </summary>
    public class Cell
    {
        private readonly AbstractTextRendererNode _text;

        public Cell(AbstractTextRendererNode text)
        {
            _text = text;
        }

        public char Symbol { get; private set; }

        public float Width { get; private set; }

        public Vector2D Position
        {
            get => _text.TransformModel.Position;
            set => _text.TransformModel.Position = value;
        }

        public Vector2D Scale
        {
            get => _text.TransformModel.Scale;
            set => _text.TransformModel.Scale = value;
        }

        public bool Visible
        {
            get => _text.Visible;
            set => _text.Visible = value;
        }

        public void Show(char symbol, float width)
        {
            Symbol = symbol;
            Width = width;
            _text.TextRenderer.Text = symbol.ToString();
            _text.Visible = true;
        }
    }
}
