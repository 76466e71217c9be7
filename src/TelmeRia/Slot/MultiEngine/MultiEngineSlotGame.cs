using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The scene of a machine with several reel engines: ReelsGameFactory makes it for a machine whose slot params are
    /// multi-engine ones and hands it a MultiEngineMachineEnvironment; its requests are the slot game's.
    /// </summary>
    public class MultiEngineSlotGame : GraphicsSlotGame
    {
        public MultiEngineSlotGame(GraphicsSlotGameParams slotGameParams) : base(slotGameParams)
        {
        }
    }
}
