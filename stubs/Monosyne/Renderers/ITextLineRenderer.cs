// Stand-in for the engine's Monosyne.Renderers.ITextLineRenderer: one line of text; nothing is drawn.
using System;

namespace Monosyne.Renderers
{
    public interface ITextLineRenderer : ITextRenderer
    {
        /// <summary>Raised with the new text whenever the text changes.</summary>
        event Action<string> TextChanged;

        /// <summary>The hint shown while the text is empty.</summary>
        string Watermark { get; set; }
    }
}
