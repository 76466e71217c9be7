/*
 * Credits a bonus to the game session right away, then plays numbered coin animation states and
 * reports an interpolated balance as each one finishes. AnimateAsync starts the states without
 * waiting; AnimateTaskAsync wraps it in an awaitable task. CancelAnimation is called after the
 * last coin or from outside. It raises AllCoinsAnimationsCompleted, which also completes a pending
 * AnimateTaskAsync. A shared CancellationTokenSource, replaced on every AnimateAsync call, makes
 * any continuation that runs after cancellation call the ended callback instead of reporting a
 * balance.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface
{
    public class CoinsAnimator
    {
        public event Action<long> CoinAnimationCompleted;
        public event Action AllCoinsAnimationsCompleted;
        public bool IsAnimating { get; private set; }

        private CancellationTokenSource _cancellationTokenSource;

        public async Task AnimateTaskAsync(ControlNode animationSceneObject, long bonus, Slots.Common.IGameSession gameSession)
        {
            Action coinAnimationEndedCallback = null;

            // The lambda reads the variable when the event fires, so it invokes whatever handler
            // TaskHelpers.FromEvent has attached by then.
            Action canceledAction = () =>
            {
                coinAnimationEndedCallback?.Invoke();
            };

            AllCoinsAnimationsCompleted += canceledAction; // To cancel await when animation is cancelled

            Task coinsAnimationTask = TaskHelpers.FromEvent(action => coinAnimationEndedCallback += action,
                                                            action => coinAnimationEndedCallback += action);

            AnimateAsync(animationSceneObject, bonus, gameSession, coinAnimationEndedCallback);

            await coinsAnimationTask;

            AllCoinsAnimationsCompleted -= canceledAction;
        }

        public void AnimateAsync(ControlNode animationSceneObject, long bonus, Slots.Common.IGameSession gameSession, Action endedCallback)
        {
            IsAnimating = true;

            _cancellationTokenSource = new CancellationTokenSource();

            // The starting balance is saved before the credit so displayed values can climb from
            // it.
            long coinsBeforeBonus = gameSession.CurrentCoins;
            gameSession.AddToCoins(bonus);

            if (_cancellationTokenSource.IsCancellationRequested)
            {
                endedCallback?.Invoke();
                return;
            }

            List<Monosyne.Fsm.AbstractState> coinsAnimationStates = new List<Monosyne.Fsm.AbstractState>();

            int whileCounter = 0;
            // Collects states "coins0", "coins1", … and stops at the first missing id, so states
            // after a gap are ignored.
            while (true)
            {
                Monosyne.Fsm.AbstractState animationState = animationSceneObject.StateMachine.FindStateById("coins" + whileCounter);

                if (animationState == null)
                {
                    break;
                }

                coinsAnimationStates.Add(animationState);

                whileCounter++;
            }

            int currentCoinIndex = 0;
            int totalCoins = coinsAnimationStates.Count;

            foreach (var state in coinsAnimationStates)
            {
                // Every state event is posted at once, without awaiting; each continuation runs
                // synchronously when its animation task finishes.
                animationSceneObject.PostStateMachineEventAsync(state.Id).ContinueWith(r =>
                {
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        endedCallback?.Invoke();
                        return;
                    }

                    // The counter is shared by all continuations and counts completions in the
                    // order they finish.
                    ++currentCoinIndex;
                    CoinAnimationCompleted?.Invoke(CalculateBalanceToDisplay(coinsBeforeBonus, bonus, gameSession, totalCoins, currentCoinIndex));
                    if (currentCoinIndex == totalCoins)
                    {
                        CancelAnimation();
                        endedCallback?.Invoke();
                    }
                }, TaskContinuationOptions.ExecuteSynchronously);
            }
        }

        public void CancelAnimation()
        {
            // Only the first call while animating cancels and raises the event; later calls do
            // nothing.
            if (IsAnimating)
            {
                _cancellationTokenSource.Cancel();
                AllCoinsAnimationsCompleted?.Invoke();
                IsAnimating = false;
            }
        }

        /// <summary>
        /// Example: 1000 before, bonus 500, 5 coins, index 2 gives 200 of bonus. If CurrentCoins is
        /// now 1530, the extra 30 from other plays is kept, returning 1230. The cast truncates the
        /// fraction.
        /// </summary>
        private long CalculateBalanceToDisplay(long coinsBeforeBonus, long bonus, Slots.Common.IGameSession gameSession, int totalCoins, int currentCoinIndex)
        {
            double bonusPerTick = (double)bonus / totalCoins * currentCoinIndex;
            long lastMachinePlays = gameSession.CurrentCoins - bonus - coinsBeforeBonus;
            long currentBalance = (long)(coinsBeforeBonus + bonusPerTick + lastMachinePlays);

            return currentBalance;
        }
    }
}
