/*
 * Finds a size rectangle for a scene node by trying a fixed, ordered list of resolvers, each
 * pairing a node type with a rectangle source such as bounds, touch area, text, sprite frame,
 * video frame or texture. GetSizeResolver walks the list and returns the first rectangle that is
 * not empty.
 */
using System.Collections.Generic;
using AutomationApi.API.Ext;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Sprite;
using Monosyne.Renderers;
using Monosyne.Video;
using System;

namespace AutomationApi.V3.API.Ext
{
    internal class SizeResolverUtils
    {
        /// <summary>
        /// List order sets priority: the AbstractNode bounding rectangle comes first, so any
        /// non-empty result from it is returned before more specific resolvers are tried.
        /// </summary>
        public static readonly List<ISizeResolver> SizeResolversV3 = new List<ISizeResolver>
        {
            new SizeResolver<AbstractNode>(c => c.BoundingRect),
            new SizeResolver<WidgetNode>(c => c.TouchableArea),
            new SizeResolver<AbstractTextRendererNode, ITextRenderer>(n => n.TextRenderer, property => new Rectangle(0, 0, (int) property.TextBounds.Width, (int) property.TextBounds.Height)),
            new SizeResolver<SpriteRendererNode, AbstractSpriteRenderer>(n => n.SpriteRenderer, property =>
            {
                var frameSheet = property.SpriteFrameSheet;
                if (frameSheet != null)
                {
                    // Negative frame indices are clamped, so Frame = -1 reads frame 0.
                    SpriteFrame frame = frameSheet.FrameArray[Math.Max(0, property.Frame)];
                    return new Rectangle(0, 0, frame.Width, frame.Height);

                }
                // An empty rectangle here lets the search continue to later resolvers.
                return Rectangle.Empty;
            }),
            new SizeResolver<VideoPlayerNode, IVideoPlayer>(n => n.PlayerComponent.Player, property => new Rectangle(0, 0, property.FrameBounds.Width, property.FrameBounds.Height)),
            new SizeResolver<VideoFrameNode, TextureRenderer>(n => n.TextureRenderer, property => property.SourceFrame),
            new SizeResolver<TextureRendererNode, TextureRenderer>(n => n.TextureRenderer, property =>
            {
                Size size = property.SourceDimension;
                // A zero source dimension falls back to the texture's own width and height when a
                // texture is set.
                if (Size.IsValueZero(ref size) && property.Texture != null)
                {
                    size.Width = property.Texture.Width;
                    size.Height = property.Texture.Height;
                }
                return new Rectangle(size);
            })
        };

        public static Rectangle GetSizeResolver(AbstractNode node)
        {
            for (int size = SizeResolversV3.Count, i = 0; i < size; i++)
            {
                var resolver = SizeResolversV3[i].Resolve(node);
                // Returns on the first non-empty result; if all are empty, the result is
                // Rectangle.Empty.
                if (!resolver.IsEmpty()) return resolver;
            }
            return Rectangle.Empty;
        }
    }
}
