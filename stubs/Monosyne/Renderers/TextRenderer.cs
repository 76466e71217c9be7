// Stand-in for the engine's text renderers (Monosyne.Renderers): keeps the text; measures nothing, draws nothing.
namespace Monosyne.Renderers
{
    public class TextRenderer : ITextLineRenderer
    {
        private long _number;
        private string _format;

        public string Text { get; set; } = string.Empty;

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

        public Size Size => Size.Empty;

        public RectangleF TextBounds => RectangleF.Empty;

        public ITextLineRenderer TextLineRenderer => this;
    }
}
