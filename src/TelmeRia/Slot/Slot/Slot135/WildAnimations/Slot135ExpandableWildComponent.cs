/*
 * Plays an expanding-wild animation after the reels stop, as a runner that holds an awaiter until
 * the animation ends. Initialize caches the wild icon indexes and an action activator bound to the
 * game's frame pulse, so it must run before Run. Run asks Slot135ExpandableWildOperations which
 * reel to animate, then builds and starts that action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne.Actions;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot135.WildAnimations
{
    internal class Slot135ExpandableWildComponent : SlotComponent, IRunnerComponent
    {
        private readonly Slot135ExpandableWildOperations _wildOperations;
        private List<int> _expandableWildsIconsIndexes;
        private ActionActivator _actionActivator;

        public Slot135ExpandableWildComponent(Slot135ExpandableWildOperations wildOperations)
        {
            _wildOperations = wildOperations;
        }

        public override void Initialize()
        {
            base.Initialize();
            _expandableWildsIconsIndexes = MachineEnvironment.SlotParams.WildIcons.Select(
                icon =>
                    icon.IconIndex).ToList();
            // List.Remove drops only the first entry equal to 2, so icon 2 never triggers this
            // expansion.
            _expandableWildsIconsIndexes.Remove(2);
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // AddRef is paired with exactly one Release on each path: at once when no reel
            // qualifies, otherwise when the action finishes.
            awaiter.AddRef();
            var viewReels = MachineEnvironment.ResponseWrapper.SpinResult.viewReels;
            var wild = _wildOperations.WildPosition(viewReels, _expandableWildsIconsIndexes);
            if (wild == -1)
            {
                awaiter.Release();
                return;
            }

            // The reel number found by WildPosition is passed on as the wild argument.
            var action = _wildOperations.ExpandedWildSlotStopAction(MachineEnvironment, wild);
            _actionActivator.Action = action;
            // The subscription removes itself after the first Done, so the awaiter is released
            // once even if Done fires again.
            EventUtils.SubscribeFireOnceEvent(a => action.Done += a, a => action.Done -= a, () => awaiter.Release());
            // The action is set on the activator before Start so that the activator runs this
            // action.
            _actionActivator.Start();
        }
    }
}
