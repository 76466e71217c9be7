using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot111
{
    /// <summary>
    /// Slot111's scene: ReelsGameFactory makes it for the machine (SlotsBaseModule registers it); its requests and
    /// lifecycle are the slot game's, Slot111's components add the rest.
    /// </summary>
    public class Slot111SlotGame : GraphicsSlotGame
    {
        public Slot111SlotGame(GraphicsSlotGameParams slotGameParams) : base(slotGameParams)
        {
        }
    }
}
