/*
 * Adds a Slot122AnticipateIconsActivator for each engine to that engine's composite anticipation
 * activator and prepares the icon actions the activator plays. ProcessEnvironment must run before
 * Initialize, because Initialize reads the environment that ProcessEnvironment stores. The icon
 * lists are indexed by engine, so the outer list needs at least EnginesCount entries. For each
 * listed icon that has an animated version, Initialize rebuilds its win actions from the "anim"
 * parts and its "anticipation" action from that action's own parts.
 */
namespace TelmeRia.Slot.Slot.Slot122
{
    using System.Collections.Generic;
    using Core.AnimationActivators;
    using Core.BaseGame;
    using EnvironmentComponents;
    using Monosyne.Actions.Interval;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine;
    using Shared.Slot.MultiEngine;
    using ReelsEngine.V2ToV3Migration;
    using MultiEngine;

    internal class Slot122AnticipatorIconsActivatorComponent : EnvironmentComponent
    {
        private readonly List<List<int>> _iconsIndexes;
        private MultiEngineMachineEnvironment _environment;

        public Slot122AnticipatorIconsActivatorComponent(List<List<int>> icons)
        {
            _iconsIndexes = icons;
        }

        public override void ProcessEnvironment()
        {
            _environment = (MultiEngineMachineEnvironment)MachineEnvironment;

            for (int i = 0; i < _environment.EnginesCount; i++)
            {
                // An engine whose anticipation activator is not composite gets no icon activator.
                // The name "anticipation" given to the activator matches the action that
                // Initialize rebuilds.
                var compositeActivator = MachineEnvironment.AnticipatorActivator[i] as CompositeReelAnimationActivator;
                if (compositeActivator != null)
                {
                    var activator = new Slot122AnticipateIconsActivator(_iconsIndexes[i], _environment, "anticipation");
                    compositeActivator.WrapedActivators.Add(activator);
                }
            }
        }

        public override void Initialize()
        {
            for (int i = 0; i < _environment.EnginesCount; i++)
            {
                var iconModel = _environment.MultiIconModels[i];
                for (int j = 0; j < _iconsIndexes[i].Count; j++)
                {
                    var icon = iconModel.Icon(_iconsIndexes[i][j], animated: true);

                    if (icon != null)
                    {
                        // The combined win action is stored under the empty name.
                        CollectWinLineActions(icon, string.Empty);
                        CollectScatterActions(icon, "anticipation");
                    }
                }
            }
        }

        private void CollectWinLineActions(GameComponent icon, string animationName)
        {
            // The action collected from "anim" replaces whatever is stored under the given name.
            // It is also stored under "repeated", wrapped in a RepeatInterval with count 0.
            AbstractIntervalAction parallelAction = icon.CollectParallelAction("anim");

            icon.RemoveAction(animationName);
            icon.AddAction(animationName, parallelAction);
            icon.RemoveAction("repeated");
            icon.AddAction("repeated", new RepeatInterval(parallelAction, 0));
        }

        private void CollectScatterActions(GameComponent icon, string antisipationName)
        {
            // The collected action is stored back under the same name it was collected from,
            // replacing the earlier entry.
            AbstractIntervalAction parallelAction = icon.CollectParallelAction(antisipationName);

            icon.RemoveAction(antisipationName);
            icon.AddAction(antisipationName, parallelAction);
        }
    }
}
