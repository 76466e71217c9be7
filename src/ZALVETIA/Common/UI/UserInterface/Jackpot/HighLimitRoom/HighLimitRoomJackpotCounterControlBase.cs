using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot.HighLimitRoom
{
    /// <summary>
    /// The high limit room's jackpot counter: each scene (room, lobby icon) hands over its digits text, its
    /// currency symbol text and the symbol's holder.
    /// </summary>
    public abstract class HighLimitRoomJackpotCounterControlBase : UiControl
    {
        protected HighLimitRoomJackpotCounterControlBase(AbstractNode rootNode) : base(rootNode)
        {
        }

        public abstract BitmapTextNode DigitalText { get; }

        public abstract BitmapTextNode SymbolText { get; }

        public abstract ContainerNode SymbolHolder { get; }
    }
}
