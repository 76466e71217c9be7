using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// A card that flies out of the static card Id to the market panel.
    /// </summary>
    internal class FlyCardIconModel : OverlayIconModel
    {
        public int Id { get; }

        public FlyCardIconModel(AbstractNode gameComponent, Rectangle bounds, Vector2D symbolSize, IconPositionsModel positionsModel, int id)
            : base(gameComponent, bounds, symbolSize, positionsModel)
        {
            Id = id;
        }
    }
}
