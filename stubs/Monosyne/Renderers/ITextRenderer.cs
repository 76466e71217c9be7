// Stand-in for the engine's Monosyne.Renderers.ITextRenderer: the text of a text node; nothing is drawn.
namespace Monosyne.Renderers
{
    public interface ITextRenderer
    {
        string Text { get; set; }

        /// <summary>Setting a number shows it as the text.</summary>
        long Number { get; set; }

        /// <summary>Setting a format shows it as the text.</summary>
        string Format { get; set; }

        /// <summary>The box the text is laid out in.</summary>
        Size Size { get; set; }

        RectangleF TextBounds { get; }

        ITextLineRenderer TextLineRenderer { get; }
    }
}
