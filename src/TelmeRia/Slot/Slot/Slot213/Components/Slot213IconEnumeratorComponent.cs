/*
 * Replaces icons on stopped reels when a SwapIconsEvent arrives. Every position of the current
 * response's view reels is visited, and a replacement is drawn at random from the event's list.
 * The stopped entity's drawable index is set to that replacement when the response icon at that
 * position is one of the listed icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot213.Events;
using Monosyne;
using ReelsEngine.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    internal class Slot213IconEnumeratorComponent : MultiEngineIconEnumeratorComponent, IListener<SwapIconsEvent>
    {
        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        private void SwapIcon(int reel, int line, int sourceIconId, int defaultIconsToSwap, IList<int> iconsToSwap = null)
        {
            var swappedIconId = defaultIconsToSwap;

            // A null or empty filter list swaps every position; otherwise an icon that is not
            // listed keeps its look. With filter [3, 5] and replacement 9, a 3 becomes 9 and a 7
            // stays.
            if (iconsToSwap != null && iconsToSwap.Count > 0)
            {
                if (!iconsToSwap.Contains(sourceIconId))
                    return;
            }

            // The drawable component index is read from the first engine, while the entity comes
            // from the machine's reel engine.
            var drawableIndex = _multiEnvironment.MultiReelEngines.ReelEngines[0].EntitiesEngine
                .GetComponentIndex(ComponentNames.DrawableIndex);
      
            var entity = MachineEnvironment.ReelEngine.GetStopedEntity(reel, line);

            entity?.Set(drawableIndex, swappedIconId);
        }

        private void SwapIcons(IList<int> icons, IList<int> replacableIcons)
        {
            // Random.Next's upper bound is exclusive, so Count lets every replacement icon be picked;
            // a single-entry list always gives index 0.
            var endIndex = replacableIcons.Count;
            CurrentResponse.ViewReels.For((reels, reel, line) =>
            {
                SwapIcon(reel, line, reels[reel][line], replacableIcons[Random.Next(0, endIndex)], icons);
            });
        }

        public void Handle(SwapIconsEvent message)
        {
            SwapIcons(message.Icons, message.ReplacableIcons);
        }
    }
}
