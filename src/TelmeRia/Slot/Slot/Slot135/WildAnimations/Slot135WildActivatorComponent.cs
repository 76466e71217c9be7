/*
 * Wild activator component for this slot that builds a Slot135WildActivator in place of the
 * default. By default it allows two wilds per reel and passes null reel indexes and null as the
 * last base argument.
 */
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot135.WildAnimations
{
    internal class Slot135WildActivatorComponent : CommonWildActivatorComponent
    {
        public Slot135WildActivatorComponent(int slotColumns, IEnumerable<IconDescr> wildIndexes,
            int maxWildsPerReel = 2,
            List<int> wildReelsIndexes = null) : base(slotColumns, wildIndexes, maxWildsPerReel, wildReelsIndexes, null)
        {
        }

        protected override IReelAnimationActivator CreateWildActivator(GameEnvironment gameEnvironment, GameComponent[][] wilds, GameComponent animIconHolder,
            IReelAnimationNameConvention nameConvention = null)
        {
            // The symbol size comes from the game environment's reel config, and the wild indexes
            // stored by the base class are passed through.
            return new Slot135WildActivator(wilds, gameEnvironment.ReelConfig.SymbolSize, animIconHolder, _wildIndexes, nameConvention);
        }
    }
}
