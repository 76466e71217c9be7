using System.Collections.Generic;
using Monosyne.Components;
using ReelsEngine;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot111
{
    /// <summary>
    /// Makes Slot111's wild activator. Slot111FooterComponent keeps the spin button busy at the reel stop
    /// while an expanded wild lies on a win line; once the wild has expanded, the button goes back to idle.
    /// </summary>
    internal class Slot111WildActivatorComponent : CommonWildActivatorComponent
    {
        private readonly FooterComponent _footerComponent;

        public Slot111WildActivatorComponent(int slotColumns, IEnumerable<IconDescr> wildIndexes, int maxWildsPerReel,
            List<int> wildReelsIndexes, FooterComponent footerComponent)
            : base(slotColumns, wildIndexes, maxWildsPerReel, wildReelsIndexes)
        {
            _footerComponent = footerComponent;
        }

        protected override IReelAnimationActivator CreateWildActivator(GameEnvironment gameEnvironment, GameComponent[][] wilds,
            GameComponent animIconHolder, IReelAnimationNameConvention nameConvention = null)
        {
            return new Slot111WildActivator(wilds, nameConvention, _wildIndexes, gameEnvironment.ReelConfig.SymbolSize, animIconHolder,
                () => _footerComponent.Footer.ToIdleSpin());
        }
    }
}
