/*
 * Runner component that plays the substitute-wild action only during free spins whose response
 * contains dynamic icons. While the action runs, it holds the runner's awaiter. Both checks are
 * conditions looked up by the keys that Slot256ConditionRegistrar registers.
 */
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot256
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class Slot256SubstituteWildComponent : SlotComponent, IRunnerComponent
    {
        private readonly ISlotActionProvider _actionProvider;
        private readonly IFramePulse _framePulse;
        private readonly IStageHolder _stageHolder;
        private readonly ICondition _isFreeSpin;
        private readonly ICondition _isWildSubstitute;

        public Slot256SubstituteWildComponent(ISlotActionProvider actionProvider,
            IFramePulse framePulse, IStageHolder stageHolder, IConditionProvider conditionProvider)
        {
            _actionProvider = actionProvider;
            _framePulse = framePulse;
            _stageHolder = stageHolder;
            _isFreeSpin = conditionProvider.GetCondition<ICondition>("IsFreeSpins");
            _isWildSubstitute = conditionProvider.GetCondition<ICondition>("IsSpecialWildsReceived");
        }

        /// <summary>
        /// Because this method is async void the caller cannot await it. The awaiter's reference
        /// count is what keeps the runner waiting.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            // When either condition fails, the method returns before AddRef, so the runner has
            // nothing to wait for.
            if (!_isFreeSpin.IsSatisfied() || !_isWildSubstitute.IsSatisfied())
            {
                return;
            }

            try
            {
                // AddRef inside the try pairs with Release in the finally, so the awaiter is
                // released even if the action is cancelled or throws.
                awaiter.AddRef();
                // Cancellation through the stage token is caught and ignored, so a cancelled
                // action just ends the wait.
                await _framePulse.StartActionAsync(_actionProvider.GetAction(), _stageHolder.CurrentStage.StageCancellationToken);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                awaiter.Release();
            }
        }
    }
}
