/*
 * Chooses the walking icon positions at call time. When the "IsScatter" condition is satisfied it
 * returns the random scatter provider's data, and otherwise the spin response provider's. The
 * condition is read on every GetData call, so the choice follows the current game state rather
 * than being fixed at construction.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WalkingIcons;

namespace TelmeRia.Slot.Slot.Slot261.WalkingIcons
{
    public class Slot261WalkingIconDataProviderDecorator : IWalkingIconsDataProvider
    {
        private readonly Slot261RandomWalkingIconsDataProvider _scatterDataProvider;
        private readonly SpinResponseWalkingIconsDataProvider _regularDataProvider;
        private readonly ICondition _isScatter;
        
        public Slot261WalkingIconDataProviderDecorator(Slot261RandomWalkingIconsDataProvider scatterDataProvider,
            SpinResponseWalkingIconsDataProvider regularDataProvider,
            IConditionProvider conditionProvider)
        {
            _scatterDataProvider = scatterDataProvider;
            _regularDataProvider = regularDataProvider;
            _isScatter = conditionProvider.GetCondition<ICondition>("IsScatter");
        }

        public IList<IconIndex> GetData()
        {
            return _isScatter.IsSatisfied() ? _scatterDataProvider.GetData() : _regularDataProvider.GetData();
        }
    }
}
