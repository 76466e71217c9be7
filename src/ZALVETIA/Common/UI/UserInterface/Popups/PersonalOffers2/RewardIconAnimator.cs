/*
 * Cycles a reward icon through a list of benefit states, showing one per step with a fixed pause
 * after each, until Dispose is called. AnimateRewardBenefit builds one sequence of show-then-wait
 * steps and restarts it in a loop. The steps share _currentState, so a state that is already shown
 * is not shown again. The cancellation source created in the constructor is the only stop signal.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2
{
  public class RewardIconAnimator : IDisposable
  {
    private const int StateDelay = 1500;

    /// <summary>
    /// Cancelled by Dispose. It is checked before each pass of the loop and inside every step.
    /// </summary>
    private readonly CancellationTokenSource _disposeCts;
    private readonly IPoRewardIconStateBehavior _rewardIconState;
    private readonly IFramePulse _framePulse;
    private IBenefitIconState _currentState;

    public RewardIconAnimator(IPoRewardIconStateBehavior rewardIconState, IFramePulse framePulse)
    {
      _rewardIconState = rewardIconState;
      _framePulse = framePulse;
      _disposeCts = new CancellationTokenSource();
    }

    public async void AnimateRewardBenefit(IList<IBenefitIconState> benefits)
    {
      if (benefits.IsNullOrEmpty())
      {
        _rewardIconState.ShowDefaultState();
        return;
      }

      List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

      benefits.ForEach(b =>
      {
        actions.Add(GetStateActionWithDelay(() =>
        {
          // On the interface type, == compares references. With [A], A is shown on the first pass
          // and skipped on every later pass; with [A, B] the icon alternates A, B, A, B.
          if (_disposeCts.IsCancellationRequested || b == _currentState)
            return;

          _currentState = b;
          _rewardIconState.ShowBenefitState(_currentState);
        }));
      });

      SequenceInterval sequenceInterval = new SequenceInterval(actions);
      ActionLauncher actionLauncher = new ActionLauncher(_framePulse);

      // Cancellation is only seen between passes, so after Dispose the running pass still finishes
      // but shows no new state.
      while (!_disposeCts.IsCancellationRequested)
        await actionLauncher.StartActionAsync(sequenceInterval);
    }

    private AbstractIntervalAction GetStateActionWithDelay(Action stateAction)
    {
      return new SequenceInterval(
        new FuncIntervalAction(stateAction),
        new EmptyIntervalAction(StateDelay));
    }

    public void Dispose()
    {
      _disposeCts.Cancel();
    }
  }
}
