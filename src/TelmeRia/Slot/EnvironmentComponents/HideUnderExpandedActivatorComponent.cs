/*
 * Wild activator component that creates HideUnderExpandedActivator instances and hands them the
 * list of wild values that trigger hiding.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using Monosyne.Components;
using ReelsEngine;
using System.Linq;

namespace TelmeRia.Slot.EnvironmentComponents
{
    public class HideUnderExpandedActivatorComponent : CommonWildActivatorComponent
    {
        protected List<int> _expandedWilds;

        public HideUnderExpandedActivatorComponent(int slotColumns, IEnumerable<IconDescr> wildIndexes, List<int> expandedWilds = null) : base(slotColumns, wildIndexes, 2, null, null)
        {
            // Without an explicit list, every wild descriptor's IconIndex counts as expanding; a
            // list that is passed in is kept as it is and given to each activator created.
            if (expandedWilds == null)
            {
                _expandedWilds = wildIndexes.Select(x => x.IconIndex).ToList();
            }
            else
            {
                _expandedWilds = expandedWilds;
            }
        }

        protected override IReelAnimationActivator CreateWildActivator(GameEnvironment gameEnvironment, GameComponent[][] wilds, GameComponent animIconHolder, IReelAnimationNameConvention nameConvention = null)
        {
            // Symbol size is read from the environment's reel config each time an activator is
            // created.
            return new HideUnderExpandedActivator(wilds, gameEnvironment.ReelConfig.SymbolSize, animIconHolder, _wildIndexes, nameConvention, this._expandedWilds);
        }

    }
}
