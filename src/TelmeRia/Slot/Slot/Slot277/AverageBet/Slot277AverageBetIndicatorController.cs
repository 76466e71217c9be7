/*
 * Keeps the top-panel super wheel indicator in step with the "IsDenominationIndicatorActive"
 * condition, and plays the activation sound when the indicator moves from off to on.
 */
using TelmeRia.Core.Conditions;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot277.AverageBet
{
    public class Slot277AverageBetIndicatorController
    {
        private readonly Slot277AverageBetIndicatorScreen _topPanelScreen;
        private readonly IStageHolder _stageHolder;
        private readonly ICondition _denominationIndicatorActiveCondition;

        public Slot277AverageBetIndicatorController(Slot277AverageBetIndicatorScreen topPanelScreen, IConditionProvider conditionProvider, IStageHolder stageHolder)
        {
            _topPanelScreen = topPanelScreen;
            _stageHolder = stageHolder;

            _denominationIndicatorActiveCondition = conditionProvider.GetCondition<ICondition>("IsDenominationIndicatorActive");
        }


        public void UpdateIndicator()
        {
            // The indicator is re-posted on every call, even if its state is unchanged.
            if (_denominationIndicatorActiveCondition.IsSatisfied())
            {
                _topPanelScreen.EnableIndicator();
            }
            else
            {
                _topPanelScreen.DisableIndicator();
            }
        }

        public void PlayUpdateIndicatorSound()
        {
            // The sound plays only when the condition holds and the screen still reports the
            // indicator as disabled, so this must run before UpdateIndicator flips
            // IsIndicatorEnabled.
            if (_denominationIndicatorActiveCondition.IsSatisfied() && !_topPanelScreen.IsIndicatorEnabled)
            {
                // The returned task is not awaited; the sound is cancelled together with the
                // current stage.
                _topPanelScreen.PlayActivateSoundAsync(_stageHolder.CurrentStage.StageCancellationToken);
            }
        }
    }
}
