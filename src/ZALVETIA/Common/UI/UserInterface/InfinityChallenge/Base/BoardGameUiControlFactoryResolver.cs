/*
 * Chooses which game's board UI factory is active from the enabled feature flags. The constructor
 * subscribes to the features checker's update event. On each update, Initialize checks the flags
 * in a fixed priority and, when the winning game changes, replaces InfinityUiControlFactory with a
 * factory created through that game's func.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.InfinityGame;
using ZALVETIA.Common.UI.UserInterface.OctopusTreasure.Base;
using ZALVETIA.Common.UI.UserInterface.SetInStone.Base;
using ZALVETIA.Common.UI.UserInterface.VladChallenge.Base;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base;
using Slots.Common;
using Slots.Common.FeatureChecker;
using Slots.Common.Infinity;
using Slots.Common.Payments;
using Slots.Common.PaymentsV2;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base
{
    public class BoardGameUiControlFactoryResolver
    {
        private readonly IFeaturesChecker _featuresChecker;
        
        private readonly Func<InfinityChallengeUiControlFactory> _infinityChallengeScreenFactoryFunc;
        private readonly Func<VladBoardGameUiControlFactory> _vladChallengeScreenFactoryFunc;
        private readonly Func<OctopusTreasureUiControlFactory> _octopusScreenFactoryFunc;
        private readonly Func<SetInStoneUiControlFactory> _setInStoneScreenFactoryFunc;
        private Func<IBoardChallengeGameUiControlFactory> _currentFactoryFunc;
        /// <summary>
        /// Factory of the currently chosen game. It is replaced only when a different feature
        /// branch wins.
        /// </summary>
        public IBoardChallengeGameUiControlFactory InfinityUiControlFactory { get; private set; }

        public BoardGameUiControlFactoryResolver(
            IFeaturesChecker featuresChecker,
            Func<InfinityChallengeUiControlFactory> infinityChallengeScreenFactoryFunc,
            Func<VladBoardGameUiControlFactory> vladChallengeScreenFactoryFunc,
            Func<OctopusTreasureUiControlFactory> octopusScreenFactoryFunc,
            Func<SetInStoneUiControlFactory> setInStoneScreenFactoryFunc)
        {
            _featuresChecker = featuresChecker;

            _infinityChallengeScreenFactoryFunc = infinityChallengeScreenFactoryFunc;
            _vladChallengeScreenFactoryFunc = vladChallengeScreenFactoryFunc;
            _octopusScreenFactoryFunc = octopusScreenFactoryFunc;
            _setInStoneScreenFactoryFunc = setInStoneScreenFactoryFunc;

            // InfinityUiControlFactory is assigned only from this handler, so it stays null until
            // the first features update arrives.
            _featuresChecker.OnFeaturesStatusUpdated += FeaturesStatusUpdated;
        }

        private void FeaturesStatusUpdated()
        {
            Initialize();
        }
        
        private void Initialize()
        {
            // Vlad (either variant) wins over Octopus, Octopus over SetInStone and the two Chinese
            // flags, and those over GoldenTrails. For example, with OctupusTreasureGame and
            // GoldenTrails both enabled, the Octopus factory is chosen. If no flag matches, the
            // current factory is kept.
            if (_featuresChecker.IsEnabled(FeatureType.VladChallenge) 
                || _featuresChecker.IsEnabled(FeatureType.VladChallengeWithJokick))
            {
                ReinitFactoryFunc(_vladChallengeScreenFactoryFunc);
            }
            else if (_featuresChecker.IsEnabled(FeatureType.OctupusTreasureGame))
            {
                ReinitFactoryFunc(_octopusScreenFactoryFunc);
            }
            else if (_featuresChecker.IsEnabled(FeatureType.SetInStoneGame) || 
                     _featuresChecker.IsEnabled(FeatureType.Chinese) ||
                     _featuresChecker.IsEnabled(FeatureType.ChineseV2))
            {
                ReinitFactoryFunc(_setInStoneScreenFactoryFunc);
            }
            else if (_featuresChecker.IsEnabled(FeatureType.GoldenTrails))
            {
                ReinitFactoryFunc(_infinityChallengeScreenFactoryFunc);
            }
        }
        
        private void ReinitFactoryFunc(Func<IBoardChallengeGameUiControlFactory> newUiControlFactoryFunc)
        {
            // Passing the same func field again compares equal, so an update with unchanged flags
            // keeps the existing factory instance. Only a switch to another branch calls a func
            // and creates a new factory.
            if (_currentFactoryFunc != newUiControlFactoryFunc)
            {
                InfinityUiControlFactory = newUiControlFactoryFunc();
                _currentFactoryFunc = newUiControlFactoryFunc;
            }
        }
    }
}
