using System.IO;
using Monosyne;
using Monosyne.Scene.V3;

namespace Slots.Common.Models
{
    /// <summary>
    /// A node that shows an image downloaded from the web, given as the stream of the image file. Disposing
    /// the node closes the stream.
    /// </summary>
    public class WebImageNode : SpriteNode
    {
        public WebImageNode(Game game) : base(game)
        {
        }

        public Stream Stream { get; set; }

        public override void Dispose()
        {
            Stream?.Dispose();
            base.Dispose();
        }
    }
}
