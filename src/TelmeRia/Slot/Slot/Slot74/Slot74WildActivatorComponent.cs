/*
 * Makes the common wild activator setup produce a Slot74WildActivator. It passes the environment's
 * symbol size, the configured wild icons and the sticky wild component's CreateStickyWildAction as
 * the stop callback, so a stopped wild animation places a sticky wild entity on its reel.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelEngineInfra;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot74
{
    internal class Slot74WildActivatorComponent : CommonWildActivatorComponent
    {
        private Slot74StickyWildComponent _stickyWildComponent;

        /// <summary>
        /// The defaults allow up to 2 wilds per reel and give no wild reel list; both go to the
        /// base constructor unchanged.
        /// </summary>
        public Slot74WildActivatorComponent(int slotColumns, IEnumerable<IconDescr> wildIndexes,
            Slot74StickyWildComponent stickyWildComponent, int maxWildsPerReel = 2, List<int> wildReelsIndexes = null) :
            base(slotColumns, wildIndexes, maxWildsPerReel, wildReelsIndexes)
        {
            _stickyWildComponent = stickyWildComponent;
        }

        protected override IReelAnimationActivator CreateWildActivator(GameEnvironment gameEnvironment,
            GameComponent[][] wilds, GameComponent animIconHolder, IReelAnimationNameConvention nameConvention = null)
        {
            return new Slot74WildActivator(wilds, gameEnvironment.ReelConfig.SymbolSize,
                animIconHolder, _wildIndexes, nameConvention, _stickyWildComponent.CreateStickyWildAction);
        }
    }
}
