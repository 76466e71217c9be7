/*
 * Gives the animation actions for the accumulator's current step in the Slot237 progress chest.
 * Each getter reads the dimmed, activate or reset action from the Steps entry at _currentStep.
 * When the step index has run past the end of the list, the getter returns an EmptyIntervalAction
 * instead.
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot273.Progress.Accumulator
{
    public class Slot273ProgressAccumulator : Slot237ProgressAccumulator, ISlot273ProgressAccumulatorProgressData
    {
        public Slot273ProgressAccumulator(ISlotSceneProvider slotSceneProvider, ISlot237ChestConfig accumulatorConfig, int accumulatorId)
            : base(slotSceneProvider, accumulatorConfig, accumulatorId)
        {
        }

        /// <summary>
        /// Like the other getters, a step at or past the step count gives an empty action.
        /// </summary>
        public virtual AbstractIntervalAction GetDimmedAction()
        {
            if (Steps.Value.Count > _currentStep)
            {
                return Steps.Value[_currentStep].DimmedAction;
            }

            return new EmptyIntervalAction();
        }

        /// <summary>
        /// Overridden so the activate action comes straight from the current step entry. After the
        /// last step, a caller that runs the result gets an action that does nothing.
        /// </summary>
        public override AbstractIntervalAction GetActivateAction()
        {
            if (Steps.Value.Count > _currentStep)
            {
                return Steps.Value[_currentStep].ActivateAction;
            }

            return new EmptyIntervalAction();
        }

        /// <summary>
        /// Works the same way as the activate getter, but returns the step's ResetAction.
        /// </summary>
        public override AbstractIntervalAction GetResetAction()
        {
            if (Steps.Value.Count > _currentStep)
            {
                return Steps.Value[_currentStep].ResetAction;
            }

            return new EmptyIntervalAction();
        }
    }
}
