using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace Slots.Common.ShiftedCounter
{
    public static class CloningTextFieldFactory
    {
        /// <summary>Makes the number of texts in the sample's font and size, hidden, in the holder: the cells of a
        /// counter line.</summary>
        public static List<BitmapTextNode> Clone(BitmapTextNode sample, ContainerNode holder, int count)
        {
            var texts = new List<BitmapTextNode>(count);
            for (var i = 0; i < count; i++)
            {
                var text = new BitmapTextNode(sample.Game, sample.ContentManager)
                {
                    FontName = sample.FontName,
                    BoundingRect = sample.BoundingRect,
                    Visible = false
                };
                holder.Add(text);
                texts.Add(text);
            }

            return texts;
        }
    }
}
