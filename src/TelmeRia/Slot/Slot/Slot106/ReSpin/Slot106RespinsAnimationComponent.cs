/*
 * Sets up this slot's respin animations. Initialize builds the respins animation builder and
 * registers it with SetAnimation. The builder receives the reel parameters, the action plan
 * builder from the game environment, and a new context, info panel, character video and sticky
 * activator made from the load context.
 */
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot106.ReSpin.BigVideo;

namespace TelmeRia.Slot.Slot.Slot106.ReSpin
{
    class Slot106RespinsAnimationComponent : RespinsAnimationComponent
    {
        private readonly Slot106ReelParams _parameters;

        public Slot106RespinsAnimationComponent(Slot106ReelParams parameters)
        {
            _parameters = parameters;
        }

        public override void Initialize()
        {
            var builder = new Slot106RespinsAnimationBuilder(_parameters, GameEnvironment.GetActionPlanBuilder<Slot106ActionPlanBuilder>(),
                new RespinsAnimationContext(LoadContext), new Slot106RespinsInfo(LoadContext.Scene), new Slot106RespinsBigVideo(LoadContext.Scene, MachineEnvironment.SlotUiControlFactory),
                new Slot106RespinsStickyActivator(LoadContext.ReelsGame), MachineEnvironment.EventAggregator);
            
            SetAnimation(builder);
        }

    }
}
