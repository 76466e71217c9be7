/*
 * Builds interval animations for overlay icons by formatting a state name from one of the name
 * convention's format strings and the icon state number, then asking each icon model for the
 * action stored under that name. The batch methods build one action per model and run them
 * together in a ParallelInterval. Landing, transformation and recovery all go through the private
 * three-argument helper. For an icon not yet attached to a position, that helper pairs a
 * position-setting step with the state animation. Appear asks the model for the state animation
 * alone.
 */
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using System.Linq;
using Actions = Monosyne.Actions.Interval.Extensions;
using TelmeRia.Slot.Slot.Slot199.Models;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    class Slot199IconsAnimationProvider : IIconsAnimationProvider
    {
        readonly ISlot199IconsAnimationNameConvention _nameConvention;

        public Slot199IconsAnimationProvider(ISlot199IconsAnimationNameConvention nameConvention)
        {
            _nameConvention = nameConvention;
        }

        public AbstractIntervalAction GetAppearIconsAction(IList<OverlayIconModel> models, int iconsState)
        {
            // An empty model list returns a zero-length empty action instead of building an empty
            // parallel group.
            if (models.Count == 0)
                return new EmptyIntervalAction(0);

            // Models that return null for their appear state are filtered out, so the group only
            // holds real actions.
            return new ParallelInterval(models
                .Select(model => GetAppearIconAction(model, iconsState))
                .Where(appearAction => appearAction != null)
                .ToList());
        }

        public AbstractIntervalAction GetLandingIconsAction(IList<OverlayIconModel> models, int iconsState)
        {
            // There is no empty-list check here, so an empty list yields a ParallelInterval over
            // an empty list rather than an EmptyIntervalAction.
            return new ParallelInterval(models
                .Select(model => GetLandingIconAction(model, iconsState, _nameConvention.LandingIconStateFormat))
                .ToList());
        }

        public AbstractIntervalAction GetTransformationIconsAction(IList<OverlayIconModel> models, int iconsState)
        {
            if (models.Count == 0)
                return new EmptyIntervalAction(0);

            return new ParallelInterval(models
                .Select(model =>
                    GetLandingIconAction(model, iconsState, _nameConvention.TransformationStateFormat))
                .ToList());
        }

        public AbstractIntervalAction GetRecoveryIconsAction(IList<OverlayIconModel> models,
            IDictionary<int, PositionState> positionStates)
        {
            if (models.Count == 0)
                return new EmptyIntervalAction(0);

            var animationList = new List<AbstractIntervalAction>();
            foreach (var model in models)
            {
                // Each icon's state is looked up by its root position, so every model's root
                // position must be a key in positionStates; the dictionary indexer throws on a
                // missing key.
                int iconState = positionStates[model.PositionModel.RootPosition].State;
                var recoveryAnimation = GetRecoveryIconAction(model, iconState);
                animationList.Add(recoveryAnimation);
            }

            return new ParallelInterval(animationList);
        }


        public AbstractIntervalAction GetLandingIconAction(OverlayIconModel model, int iconState)
        {
            return GetLandingIconAction(model, iconState, _nameConvention.LandingIconStateFormat);
        }

        public AbstractIntervalAction GetAppearIconAction(OverlayIconModel model, int iconState)
        {
            return GetModelActionForState(model, iconState, _nameConvention.AppearStateFormat);
        }

        public AbstractIntervalAction GetRecoveryIconAction(OverlayIconModel model, int iconState)
        {
            // Recovery reuses the landing helper with the static-state format, so it also sets the
            // position of unattached icons.
            return GetLandingIconAction(model, iconState, _nameConvention.StaticStateFormat);
        }

        AbstractIntervalAction GetModelActionForState(OverlayIconModel model, int iconState, string format)
        {
            // The icon state replaces the {0} placeholder in the format, so a state of 2 produces
            // the format text with 2 in its place. The model may return null when it has no action
            // of that name.
            string actionName = string.Format(format, iconState);
            return model.GetActionByState(actionName);
        }

        AbstractIntervalAction GetLandingIconAction(OverlayIconModel model, int iconState, string stateFormat)
        {
            var list = new List<AbstractIntervalAction>();
            // Icons already attached to a position get an empty parallel group, so nothing plays
            // for them.
            if (!model.IsAttachedToPosition)
            {
                // The position step is added first and runs alongside the state animation.
                var funcIntervalAction = new FuncIntervalAction(model.SetPosition, true);
                list.Add(funcIntervalAction);

                var stateIntervalAction = GetModelActionForState(model, iconState, stateFormat);
                // A missing state animation is allowed; the group then only places the icon.
                if (stateIntervalAction != null)
                {
                    list.Add(stateIntervalAction);
                }
            }

            return new ParallelInterval(list);
        }
    }

}
