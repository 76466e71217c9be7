using Slots.Common.API.Model.Machine;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// What the respins' animations read from the slot as they are built: its environment, its reels game
    /// and the spin result of the response at hand (each read when asked, not when the context is made).
    /// </summary>
    public class RespinsAnimationContext
    {
        private readonly LoadContext _loadContext;

        public RespinsAnimationContext(LoadContext loadContext)
        {
            _loadContext = loadContext;
        }

        public MachineEnvironment GameEnvironment => _loadContext.GameEnvironment;

        public BaseReelsGame ReelsGame => _loadContext.ReelsGame;

        public SpinResult SpinResult => _loadContext.ResponseWrapper.SpinResult;
    }
}
