// Stand-in for the engine's text renderers (Monosyne.Renderers): keeps the text; measures nothing, draws nothing.
using System;

namespace Monosyne.Renderers
{
    public class TextRenderer : ITextLineRenderer
    {
        private long _number;
        private string _format;
        private string _text = string.Empty;

        public event Action<string> TextChanged;

        public string Text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value;
                TextChanged?.Invoke(value);
            }
        }

        public string Watermark { get; set; }

        public long Number
        {
            get { return _number; }
            set
            {
                _number = value;
                Text = value.ToString();
            }
        }

        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                Text = value;
            }
        }

        public Size Size { get; set; } = Size.Empty;

        public RectangleF TextBounds => RectangleF.Empty;

        public ITextLineRenderer TextLineRenderer => this;
    }
}
