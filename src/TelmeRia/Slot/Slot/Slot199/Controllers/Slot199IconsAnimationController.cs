/*
 * Assembles interval actions for overlay icon animations, leaving the actual per-icon actions to
 * the animation provider. Landing, transformation and appear requests are forwarded with a color
 * scheme. The combined landing call first sorts models by their position's state. Models whose
 * state is at or above the re-spin config's update-line icon id are treated as update icons, while
 * lower-state models below a given line are treated as regular. The two groups land in parallel
 * with different color schemes. Recovery builds one action per model that has a state, mapping the
 * regular icon id to the regular re-spin icon id first, and runs them all in parallel.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot199.Components;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
    internal class Slot199IconsAnimationController
    {
        private readonly IIconsAnimationProvider _iconsAnimationProvider;
        private readonly Slot199ReSpinsConfig _reSpinsConfig;

        private readonly int _updateLineAmountIconId;

        public Slot199IconsAnimationController(IIconsAnimationProvider animationProvider,
                                               Slot199ReSpinsConfig reSpinsConfig)
        {
            _iconsAnimationProvider = animationProvider;
            _reSpinsConfig = reSpinsConfig;

            _updateLineAmountIconId = reSpinsConfig.UpdateIconLineId;
        }

        public AbstractIntervalAction GetIconsLandingActionWithDelay(IList<OverlayIconModel> models, int iconsColor,
                                                                     int delay = 0)
        {
            // The delay runs after the landing actions in the sequence, so it extends the total
            // duration rather than postponing the start.
            var delayAction = new DelayAction(delay);
            var landingActions = _iconsAnimationProvider.GetLandingIconsAction(models, iconsColor);

            return new SequenceInterval(landingActions, delayAction);
        }

        public AbstractIntervalAction GetIconsTransformationAction(IList<OverlayIconModel> iconsModels, int iconsColor)
        {
            return _iconsAnimationProvider.GetTransformationIconsAction(iconsModels, iconsColor);
        }

        public AbstractIntervalAction GetIconAppearAction(IList<OverlayIconModel> models, int colorToAppear)
        {
            return _iconsAnimationProvider.GetAppearIconsAction(models, colorToAppear);
        }

        public AbstractIntervalAction GetAllIconsLandingAction(IList<OverlayIconModel> iconModels,
                                                               IDictionary<int, PositionState> positionStates,
                                                               IList<int> addedUpdateIcons,
                                                               int lastColorScheme, int additionalLineIndex)
        {
            var updateIconModels = new List<OverlayIconModel>();
            var simpleIconModels = new List<OverlayIconModel>();

            // Models whose root position has no entry in positionStates are left out of both
            // groups.
            foreach (var model in iconModels)
            {
                var positionModel = model.PositionModel;
                var position = positionModel.RootPosition;

                if (!positionStates.ContainsKey(position))
                    continue;

                var cardState = positionStates[position];
                // The state check comes first, so an update-state icon is kept even when its line
                // is at or beyond additionalLineIndex.
                if (cardState.State >= _updateLineAmountIconId)
                    updateIconModels.Add(model);
                else if (positionModel.Line < additionalLineIndex)
                    simpleIconModels.Add(model);
            }

            var regularLandingAction = _iconsAnimationProvider.GetLandingIconsAction(simpleIconModels, lastColorScheme);
            
            // Update icons use only the first added color. If none were added they get no landing,
            // and a zero-length empty action stands in so the parallel action still has two parts.
            var additionalLandingAction = addedUpdateIcons.Count > 0 
                ? _iconsAnimationProvider.GetLandingIconsAction(updateIconModels, addedUpdateIcons.First()) 
                : new EmptyIntervalAction(0);
            
            return new ParallelInterval(regularLandingAction, additionalLandingAction);
        }
        
        public AbstractIntervalAction GetAdditionalIconsLandingAction(IList<OverlayIconModel> iconsModels,
                                                                      int lastColorScheme)
        {
            var landingAction = _iconsAnimationProvider.GetLandingIconsAction(iconsModels, lastColorScheme);
            // The single landing action is wrapped in a parallel interval, which still returns an
            // AbstractIntervalAction.
            return new ParallelInterval(landingAction);
        }

        public AbstractIntervalAction
            GetIconsRecoveryAction(IList<OverlayIconModel> models, IDictionary<int, PositionState> positionStates)
        {
            var recoveryActions = new List<AbstractIntervalAction>();

            foreach (var model in models)
            {
                var position = model.PositionModel.RootPosition;
                if (!positionStates.ContainsKey(position))
                    continue;

                var positionState = positionStates[position];
                // The provider receives a mapped state rather than the raw one.
                var modelState = GetModelState(positionState.State);

                var recoveryAction = _iconsAnimationProvider.GetRecoveryIconAction(model, modelState);
                recoveryActions.Add(recoveryAction);
            }

            return new ParallelInterval(recoveryActions);
        }
        
        /// <summary>
        /// Only an exact match with RegularIconId is replaced by RegularReSpinIconId, and every
        /// other value passes through unchanged.
        /// </summary>
        private int GetModelState(int currentIcon)
        {
            return currentIcon == _reSpinsConfig.RegularIconId ? _reSpinsConfig.RegularReSpinIconId : currentIcon;
        }
    }
}
