using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.Popups.InApp.Config
{
    /// <summary>
    /// Template config for dynamic inapp layouts.
    /// Specifies buttons positions, widths and sizes in viewport percentage (use float between 0-1 (e.g. use .25f in place for 25%)).
    /// See: InAppLayoutConfig.SingleCta as an example.
    /// </summary>
    public class InAppLayoutConfig
    {
        public IList<InAppCtaArea> Layouts { get; set; }

        public InAppLayoutConfig(IList<InAppCtaArea> layouts)
        {
            this.Layouts = layouts;
        }

        /// <summary>
        /// One call-to-action area covering the whole view, from the top-left corner at full width
        /// and height.
        /// </summary>
        public static readonly InAppLayoutConfig SingleCta = new InAppLayoutConfig(new List<InAppCtaArea> 
        {
            new InAppCtaArea(0, 0, 1, 1)
        });

    }

    /// <summary>
    /// Values are fractions of the view, 0 to 1, not pixels; nothing here checks the range.
    /// </summary>
    public class InAppCtaArea
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public InAppCtaArea(float x, float y, float width, float height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }
    }

}
