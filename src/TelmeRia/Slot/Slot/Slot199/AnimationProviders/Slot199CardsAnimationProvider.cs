/*
 * Builds one composite animation for each static card icon that carries a fly card: the icon's
 * "start" state runs alongside a sequence that flies the card to a target node, highlights it,
 * fires a sound and plays its "accumulate" state. GetAppearActions loops over the icons and
 * returns a map from icon model to its action. GetFlyCardAppearingAction assembles the sequence,
 * GetAccumulateSoundAction picks the sound node from the regular config's icon id lists, and
 * GetFlyAnimation supplies the linear move. Nothing is started here; the caller runs the returned
 * actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Actions;
using Monosyne.Scene.V3;
using Monosyne.Ext;
namespace TelmeRia.Slot.Slot.Slot199.AnimationProviders
{
    internal class Slot199CardsAnimationProvider : ICardsAnimationProvider
    {
        /// <summary>
        /// Holds the icon id lists that decide which sound node, if any, a card triggers after its
        /// highlight.
        /// </summary>
        private readonly Slot199RegularConfig _regularConfig;

        public  Slot199CardsAnimationProvider(Slot199RegularConfig regularConfig)
        {
            _regularConfig = regularConfig;
        }
        public IReadOnlyDictionary<StaticCardIconModel, AbstractIntervalAction> GetAppearActions(IList<StaticCardIconModel> staticCardIconModels, AbstractNode pointToFly,
            ControlNode currencySoundComponent, ControlNode featureSoundComponent)
        {
            var iconActionMap = new Dictionary<StaticCardIconModel, AbstractIntervalAction>();
            foreach (StaticCardIconModel model in staticCardIconModels)
            {
                FlyCardIconModel flyCardIconModel = model.FlyCardComponent;
                // Icons without a fly card get no entry in the returned map, so a caller looking
                // up every input model must allow for missing keys.
                if (flyCardIconModel == null)
                {
                    continue;
                }
                AbstractIntervalAction soundAction = GetAccumulateSoundAction(flyCardIconModel.Id, currencySoundComponent, featureSoundComponent);
                AbstractIntervalAction cardAppearAction = GetFlyCardAppearingAction(flyCardIconModel, pointToFly, soundAction);
                // A missing "start" state becomes an empty action so the parallel pair can still
                // be built.
                AbstractIntervalAction startAction = model.GetActionByState("start") ?? new EmptyIntervalAction();
                var action = new ParallelInterval(startAction, cardAppearAction);
                // Dictionary.Add throws if the same model appears twice in the input list.
                iconActionMap.Add(model, action);
            }

            return iconActionMap;
        }
        
        private AbstractIntervalAction GetFlyCardAppearingAction(FlyCardIconModel flyCardIconModel, AbstractNode pointToFly, AbstractIntervalAction soundAction)
        {
            AbstractIntervalAction showAction = flyCardIconModel.GetActionByState("fly") ?? new EmptyIntervalAction();
            // The move takes the "fly" state's duration, so travel and state animation end
            // together; the cast drops any fractional milliseconds.
            AbstractIntervalAction flyAnimation = GetFlyAnimation(flyCardIconModel.Icon, flyCardIconModel.IconGameComponent, pointToFly, (int) showAction.DurationInMilliseconds);
            var showParallelAction = new ParallelInterval(showAction, flyAnimation);
            AbstractIntervalAction highlightAction = flyCardIconModel.GetActionByState("highlight") ?? new EmptyIntervalAction();
            AbstractIntervalAction accumulateAction = flyCardIconModel.GetActionByState("accumulate") ?? new EmptyIntervalAction();
                
            // Steps run in order: flight with its state animation, then highlight, then the sound
            // trigger, then accumulate.
            return new SequenceInterval(showParallelAction, highlightAction, soundAction, accumulateAction);
        }
        
        private AbstractIntervalAction GetAccumulateSoundAction(int flyCardId, ControlNode currencySoundComponent, ControlNode featureSoundComponent)
        {
            // Immediate feature icons get an empty step, so no accumulate sound plays for them.
            if (_regularConfig.ImmediateFeaturesIcons.Contains(flyCardId))
            {
                return new EmptyIntervalAction();
            }

            if (_regularConfig.SunsIcons.Contains(flyCardId))
            {
                // "default" is posted now, while the actions are built, to reset the node; "play"
                // is posted only when the sequence reaches this step, so with several cards the
                // reset happens once per card before any of them plays.
                currencySoundComponent.PostStateMachineEvent("default");
                return new FuncIntervalAction(() => { currencySoundComponent.PostStateMachineEvent("play"); });
            }
            
            featureSoundComponent.PostStateMachineEvent("default");
            return new FuncIntervalAction(() => { featureSoundComponent.PostStateMachineEvent("play"); });
        }

        private AbstractIntervalAction GetFlyAnimation(AbstractNode flyComponent, AbstractNode startPosition, AbstractNode pointToFly, int flyDuration)
        {
            // Moves the icon from the start node's position to pointToFly with linear
            // interpolation over the given duration.
            return new MoveFromToObjectActionV3(flyComponent, startPosition, pointToFly)
            {
                DurationInMilliseconds = flyDuration,
                InterpolateFunction = Vector2D.LinearInterpolationDelegate
            };
        }
    }
}
