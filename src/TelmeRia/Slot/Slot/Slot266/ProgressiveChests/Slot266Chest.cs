/*
 * Drives a progressive chest's animations from its step objects, picking a win, transition or
 * activation action from two facts: whether the chest has won, and whether the current step index
 * differs from the previous one. Steps are built and initialized per index through GetChestStep.
 * _steps, _currentStep, _prevStep and _isChestWin come from the base class and are shared by every
 * method here.
 */
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot237.ProgressiveChests;

namespace TelmeRia.Slot.Slot.Slot266.ProgressiveChests
{
    internal class Slot266Chest : Slot237Chest
    {
        public Slot266Chest(AbstractNode chestHolder, Slot125FlyingObjectActivatorBase flyingObjectActivator, int chestId, int progressiveId, int wildId) : base(chestHolder, flyingObjectActivator, chestId, progressiveId, wildId)
        {
        }

        /// <summary>
        /// Each step is initialized before it is returned, so the base class only ever receives
        /// steps whose actions are ready to run.
        /// </summary>
        protected override IChestStep GetChestStep(AbstractNode scene, int stepIndex)
        {
            var chestStep = new Slot266ChestStep(scene, stepIndex);
            chestStep.Initialize();
            return chestStep;
        }

        /// <summary>
        /// A won chest plays the previous step's win action. Otherwise the previous step animates
        /// only when the step index has changed, and an empty action stands for "nothing to play".
        /// </summary>
        public override AbstractIntervalAction GetUpdateAnimation()
        {
            if (_isChestWin)
            {
                return _steps[_prevStep].WinAction;
            }

            if (_currentStep != _prevStep)
            {
                return _steps[_prevStep].AnimAction;
            }

            return new EmptyIntervalAction();
        }

        /// <summary>
        /// With action true, the transition is returned for the caller to sequence. Otherwise the
        /// current step's activation runs immediately, unless the chest has already won.
        /// </summary>
        public override AbstractIntervalAction SetChestStep(bool action = false)
        {
            if (action)
            {
                return SetChestStepAction();
            }

            if (!_isChestWin)
            {
                ExecuteAction(_steps[_currentStep].ActivateAction);
            }

            return new EmptyIntervalAction();
        }

        /// <summary>
        /// The previous step goes back to its static state and the current step is activated before
        /// both indices drop to zero. Resetting the indices first would make both calls address
        /// step 0 instead.
        /// </summary>
        public override void ResetChest()
        {
            ((Slot266ChestStep)_steps[_prevStep]).SetDefaultState();
            ExecuteAction(_steps[_currentStep].ActivateAction);
            _prevStep = _currentStep = 0;
        }

        /// <summary>
        /// The old step's reset and the new step's activation run in parallel. For example, moving
        /// from step 1 to step 2 resets step 1 while step 2 activates.
        /// </summary>
        private AbstractIntervalAction SetChestStepAction()
        {
            if (_isChestWin)
            {
                return new EmptyIntervalAction();
            }

            if (_currentStep != _prevStep)
            {
                return new ParallelInterval(_steps[_prevStep].ResetAction,
                    _steps[_currentStep].ActivateAction);
            }

            return new EmptyIntervalAction();
        }
    }
}
