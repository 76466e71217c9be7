using System.Collections.Generic;
using System.Linq;
using Monosyne.Components;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Gives the machine its anticipator activators: one for each anticipation icon of the game
    /// config, in that order, which the action plans start on a reel that may still land the icon.
    /// The plain machine has no anticipator graphics, so each one is an empty composite that
    /// subclasses (ReferenceAnticipatorsActivatorComponent) fill from their anticipator scene.
    /// </summary>
    public class AnticipatorsActivatorComponent : EnvironmentComponent
    {
        protected GameComponent _slotScene;
        protected TickableObject _tickable;
        protected int[] _anticipationIcons;

        public override void SetGameEnvironment(MachineEnvironment environment)
        {
            base.SetGameEnvironment(environment);
            _anticipationIcons = environment.GameConfig.AnticipationConfig.AnticipationIcons;
            environment.AnticipatorActivator = _anticipationIcons
                .Select(icon => (IReelAnimationActivator)new CompositeReelAnimationActivator(new List<IReelAnimationActivator>()))
                .ToList();
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _slotScene = context.Scene;
            _tickable = context.Tickable;
        }

        public override void Unload(LoadContext context)
        {
            _slotScene = null;
            _tickable = null;
            base.Unload(context);
        }
    }
}
