/*
 * On each run this finds the configured sun, feature and immediate-feature icons in the current
 * response and turns their positions into landing card models. It places those cards in an overlay
 * holder and plays one appear animation per card, strictly one after another. Events go out at two
 * points: once when the cards land and once per card as its animation ends. Afterwards it clears
 * the holder and resets the position state provider that it shares with others. Initialize must
 * run before Run, because the controller, the action launcher and the scene nodes are all created
 * or looked up there.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot199.AnimationProviders;
using TelmeRia.Slot.Slot.Slot199.Controllers;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine;
using Slots.Common;
using Slots.Common.API;
using Slots.Common.API.Model;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    /// <summary>
    /// Delegates both equality and hashing to IconIndex itself, so it gives the same results as the
    /// default comparer for that type.
    /// </summary>
    internal class OverlayIconsAnimationComparer : IEqualityComparer<IconIndex>
    {
        public bool Equals(IconIndex current, IconIndex other)
        {
            return current.Equals(other);
        }

        public int GetHashCode(IconIndex obj)
        {
            return obj.GetHashCode();
        }
    }

    internal class Slot199CardIconAnimationComponent : SlotComponent, IRunnerComponent
    {
        private readonly IconPositionsStateProvider _iconPositionsStateProvider;
        private readonly ICardsAnimationProvider _cardsAnimationProvider;
        private readonly Slot199Config _baseConfig;
        private readonly int _regularEngineIndex;
        /// <summary>
        /// Holds the sun, feature and immediate-feature lists from the regular config, concatenated
        /// in that order and with duplicates kept.
        /// </summary>
        private readonly int[] _iconsToAnimate;

        private Slot199CardIconsController _cardIconsController;
        private ActionLauncher _actionLauncher;

        private ContainerNode _iconsHolder;
        private AbstractNode _pointToFlyComponent;
        private ControlNode _currencyAccumulateSoundComponent;
        private ControlNode _featureAccumulateSoundComponent;

        public Slot199CardIconAnimationComponent(Slot199Config baseConfig,
            ICardsAnimationProvider cardsAnimationProvider,
            IconPositionsStateProvider positionsStateProvider)
        {
            _baseConfig = baseConfig;
            _regularEngineIndex = baseConfig.RegularEngineIndex;

            _cardsAnimationProvider = cardsAnimationProvider;
            _iconPositionsStateProvider = positionsStateProvider;

            var iconsToAnimate = new List<int>();

            iconsToAnimate.AddRange(baseConfig.Regular.SunsIcons);
            iconsToAnimate.AddRange(baseConfig.Regular.FeaturesIcons);
            iconsToAnimate.AddRange(baseConfig.Regular.ImmediateFeaturesIcons);

            _iconsToAnimate = iconsToAnimate.ToArray();
        }

        public override void Initialize()
        {
            base.Initialize();

            // Assumes a multi-engine environment; the regular engine index taken from the config
            // picks which reel engine's reel config the features provider is built from.
            var reelConfig = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[_regularEngineIndex].ReelConfig;
            var iconBuilder = new IconsBuilder(MachineEnvironment.ResourceFactory);
            var featuresProvider = new Slot199CardFeaturesProvider(iconBuilder, reelConfig, _baseConfig.Regular);

            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);

            _cardIconsController = new Slot199CardIconsController(featuresProvider);

            var nodes = MachineEnvironment.SlotScene;
            _pointToFlyComponent = nodes.FindById<AbstractNode>("fly_icons_holder");
            _iconsHolder = nodes.FindById<ContainerNode>("icons_additional_regular_holder");
            _currencyAccumulateSoundComponent = nodes.FindById<ControlNode>("sun_added_sound");
            _featureAccumulateSoundComponent = nodes.FindById<ControlNode>("featured_added_sound");
        }

        /// <summary>
        /// The caller waits on the awaiter's reference count, not on this async void method. When
        /// no icons are found it returns before AddRef, so the awaiter is never taken.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            var iconFindResult = CurrentResponse.FindIcons(_iconsToAnimate);

            if (iconFindResult.Count == 0)
            {
                return;
            }

            awaiter.AddRef();

            // Update must come before GetLandingModels, because the landing models are built from
            // the PositionStates that this call fills.
            _iconPositionsStateProvider.Update(iconFindResult, CurrentResponse.ViewReels.Count);

            var overlayIconModels = new List<OverlayIconModel>();
            var landedCardIds = new List<int>();

            var landingIcons = _cardIconsController.GetLandingModels(_iconPositionsStateProvider.PositionStates);
            foreach (var i in landingIcons)
            {
                overlayIconModels.Add(i);
                landedCardIds.Add(i.Id);
            }

            // The cards are in the holder before CardsLandedOnPositionEvent goes out, so listeners
            // react to cards that are already shown.
            _cardIconsController.AddItemsInHolder(_iconsHolder, overlayIconModels);

            MachineEnvironment.EventAggregator.SendMessage(new CardsLandedOnPositionEvent(landedCardIds));

            _cardIconsController.AttachFlyCards(landingIcons);

            var animations = _cardsAnimationProvider.GetAppearActions(landingIcons, _pointToFlyComponent,
                _currencyAccumulateSoundComponent, _featureAccumulateSoundComponent);

            try
            {
                // Each await finishes one card's animation before its CardReceivedEvent is sent.
                // Listeners therefore receive the cards one at a time, in the order the animations
                // ran.
                foreach (var pair in animations)
                {
                    var animation = pair.Value;
                    var cardId = pair.Key.Id;

                    await _actionLauncher.StartActionAsync(animation);

                    MachineEnvironment.EventAggregator.SendMessage(new CardReceivedEvent(cardId));
                }
            }
            finally
            {
                _cardIconsController.DeleteAllItems(_iconsHolder);

                _iconPositionsStateProvider.Reset();

                // Release runs even when the loop above throws or is cancelled, so the awaiter is
                // never left held.
                awaiter.Release();
            }
        }

        /// <summary>
        /// The null-conditional calls allow Dispose when Initialize never ran. The shared position
        /// provider is reset here as well, in case a run is still in progress.
        /// </summary>
        public override void Dispose()
        {
            _actionLauncher?.Dispose();
            _cardIconsController?.Dispose();

            _iconPositionsStateProvider.Reset();

            base.Dispose();
        }
    }
}
