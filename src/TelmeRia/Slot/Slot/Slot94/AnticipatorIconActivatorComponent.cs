/*
 * Adds one icon's anticipation animation to the machine's anticipation activators and prepares
 * that icon's animation actions. ProcessEnvironment appends an AnticipateIconActivator to the
 * composite activator, but only when the first anticipation activator is a composite. Initialize
 * re-registers the icon's actions so that the names played by the activator and by win lines
 * exist.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot94
{
    class AnticipatorIconActivatorComponent : EnvironmentComponent
    {
        private readonly int _iconIndex;

        public AnticipatorIconActivatorComponent(int iconIndex)
        {
            _iconIndex = iconIndex;
        }

        public override void ProcessEnvironment()
        {
            // First throws when the anticipation activator list is empty; a first activator that
            // is not a composite leaves the list unchanged.
            if (MachineEnvironment.AnticipatorActivator.First() is CompositeReelAnimationActivator compositeActivator)
            {
                var iconActivator = new AnticipateIconActivator(_iconIndex, MachineEnvironment, "anticipation");
                compositeActivator.WrapedActivators.Add(iconActivator);
            }
        }

        public override void Initialize()
        {
            var icon = MachineEnvironment.IconModel.Icon(_iconIndex, true, 0);
            CollectWinLineActions(icon, string.Empty);
            CollectScatterActions(icon, "anticipation");
        }

        /// <summary>
        /// Registers the parallel "anim" action under the given name, here the empty name, and a
        /// repeating copy under "repeated", replacing whatever those names held before.
        /// </summary>
        private void CollectWinLineActions(GameComponent icon, string animationName)
        {
            var animationAction = icon.CollectParallelAction("anim");
            icon.RemoveAction(animationName);

            icon.AddAction(animationName, animationAction);


            icon.RemoveAction("repeated");

            icon.AddAction("repeated", new Monosyne.Actions.Interval.RepeatInterval(animationAction));
        }

        private void CollectScatterActions(GameComponent icon, string antisipationName)
        {
            var animationAction = icon.CollectParallelAction(antisipationName);
            icon.RemoveAction(antisipationName);
            icon.AddAction(antisipationName, animationAction);
        }
    }
}
