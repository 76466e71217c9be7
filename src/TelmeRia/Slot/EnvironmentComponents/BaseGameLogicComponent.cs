using Monosyne;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// Base of the component that makes and runs the machine's game state machine: the state
    /// machine advances on the game's frame pulse, kept here when the slot loads.
    /// </summary>
    public class BaseGameLogicComponent : EnvironmentComponent
    {
        protected IFramePulse _framePulse;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _framePulse = context.Game.FramePulse;
        }
    }
}
