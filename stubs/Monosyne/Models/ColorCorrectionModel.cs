// Stand-in for the engine's Monosyne.Models.ColorCorrectionModel: the tint a node puts on its subtree; its world
// colour is its own tint over its parent's.
namespace Monosyne.Models
{
    public class ColorCorrectionModel : AbstractModel
    {
        public const int IntType = 1;

        public Color Color { get; set; } = Color.White;

        /// <summary>The tint the node is drawn with, set by CalculateWorldParams.</summary>
        public Color WorldColor { get; private set; } = Color.White;

        public ColorCorrectionModel Parent { get; set; }

        public override void CalculateWorldParams()
        {
            var parent = Parent?.WorldColor ?? Color.White;
            WorldColor = new Color((byte) (Color.R * parent.R / 255), (byte) (Color.G * parent.G / 255),
                (byte) (Color.B * parent.B / 255), (byte) (Color.A * parent.A / 255));
        }
    }
}
