// Stand-in for the engine's Monosyne.Layouts.LinearLayoutGroup: places its elements one after another down a column
// (or along a row), HorizontalSpacing or VerticalSpacing apart; together they need the sum of their sizes and
// spacings one way and the largest size the other.
using System.Linq;
using Monosyne.Scene.V3;

namespace Monosyne.Layouts
{
    public class LinearLayoutGroup : AbstractLayoutGroup
    {
        public LinearLayoutGroup(AbstractNode owner) : base(owner)
        {
        }

        public LayoutOrientation Orientation { get; set; }

        public int HorizontalSpacing { get; set; }

        public int VerticalSpacing { get; set; }

        public override void GetElementInfo(out LayoutElementInfo info)
        {
            var sizes = Elements.Select(MinimumSize).ToList();
            var gaps = System.Math.Max(0, sizes.Count - 1);
            info = new LayoutElementInfo();
            if (Orientation == LayoutOrientation.Vertical)
            {
                info.Height.MinimumSize = sizes.Sum(s => s.Height) + gaps * VerticalSpacing;
                info.Width.MinimumSize = sizes.Count == 0 ? 0 : sizes.Max(s => s.Width);
            }
            else
            {
                info.Width.MinimumSize = sizes.Sum(s => s.Width) + gaps * HorizontalSpacing;
                info.Height.MinimumSize = sizes.Count == 0 ? 0 : sizes.Max(s => s.Height);
            }
        }

        /// <summary>The least size of an element: its own size, unless its layout settings say its size is no minimum.</summary>
        private static Size MinimumSize(AbstractNode element)
        {
            var settings = (element as Scene.V3.Layout.BoundsLayoutElementNode)?.LayoutElement;
            return settings == null || settings.MinimumFromPreffered ? element.BoundingRect.Size() : Size.Empty;
        }

        public override void UpdateLayout()
        {
            var offset = 0;
            foreach (var element in Elements)
            {
                if (Orientation == LayoutOrientation.Vertical)
                {
                    element.TransformModel.Position = new Vector2D(element.TransformModel.Position.X, offset);
                    offset += element.BoundingRect.Height + VerticalSpacing;
                }
                else
                {
                    element.TransformModel.Position = new Vector2D(offset, element.TransformModel.Position.Y);
                    offset += element.BoundingRect.Width + HorizontalSpacing;
                }
            }
        }
    }
}
