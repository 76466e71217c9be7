using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot83
{
    /// <summary>
    /// Slot83's scene: ReelsGameFactory makes it for the machine (SlotsBaseModule registers it); its requests and
    /// lifecycle are the slot game's, Slot83's components add the rest.
    /// </summary>
    public class Slot83GraphicsSlotGame : GraphicsSlotGame
    {
        public Slot83GraphicsSlotGame(GraphicsSlotGameParams slotGameParams) : base(slotGameParams)
        {
        }
    }
}
