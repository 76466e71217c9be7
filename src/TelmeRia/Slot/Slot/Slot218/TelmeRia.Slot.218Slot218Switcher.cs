/*
 * Moves the machine into and out of respins on each run, based on the respin counts of the current
 * and previous responses. On a start it plays the icon animation and shows the respins popup. It
 * then sets up the counter, background and tetris field, and swaps the active engines once the
 * popup is done. While respins go on, each run updates the counter and the field. On a finish it
 * shows an end or lose popup, clears the field and hides respins before reactivating the main
 * engine. Recovery reaches the same switch through a lazy animation registered in Initialize, and
 * _respinsGoing carries the mode between runs.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.EventArgs;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Slot.Slot218.DataProvider;
using TelmeRia.Slot.Slot.Slot218.Progressive;
using TelmeRia.Slot.Slot.Slot218.Respins;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;
using Slots.Common.Utils;
using SpinResponse = TelmeRia.Core.ReelNetAPI.SpinResponse;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot218
{
    class Slot218Switcher : SlotComponent, IRunnerComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IRespinsAnimator _animator;
        private readonly  ISlot218ProgressiveAnimator _progressive;
        private readonly ISlot218ResponseProvider _responseProvider;
        private readonly Slot218TetrisController _tetrisController;

        private MultiEngineMachineEnvironment _multiEnvironment;
        /// <summary>
        /// Set once the switch into respins completes, either in Run or in the recovery animation,
        /// and cleared only after SwitchToMainAsync. It keeps Run updating on spins that are
        /// neither a start nor a finish.
        /// </summary>
        private bool _respinsGoing;

        /// <summary>
        /// Used both as the wait after the icons animate and as the length of the empty action that
        /// runs beside the recovery switch.
        /// </summary>
        private const int RespinsWinAnimationDelay = 3000;
        /// <summary>
        /// The wait between starting the respins popup and changing the display behind it.
        /// </summary>
        private const int DelayBeforePopupAppears = 500;

        /// <summary>
        /// For example, a previous count of 0 and a current count of 3 is a start, and 1 then 0 is
        /// a finish. A step such as 2 then 1 is neither, so only the update branch of Run applies.
        /// </summary>
        public bool IsStarts => CurrentResponse.ReSpinCount > 0 && PreviousResponse.ReSpinCount == 0;

        public bool IsFinished => CurrentResponse.ReSpinCount == 0 && PreviousResponse.ReSpinCount > 0;

        public Slot218Switcher(IGameStateMachine<SpinResponse> stateMachine,
            ISlot218ProgressiveAnimator progressive,
            IRespinsAnimator animator,
            ISlot218ResponseProvider responseProvider,
            Slot218TetrisController tetrisController)
        {
            _stateMachine = stateMachine;
            _progressive = progressive;
            _animator = animator;
            _responseProvider = responseProvider;
            _tetrisController = tetrisController;
        }

        public override void Initialize()
        {
            base.Initialize();
            _multiEnvironment = (MultiEngineMachineEnvironment) MachineEnvironment;
            // The recovery animation is built lazily, only when that transition plays, and it
            // reuses SwitchToRespinAsync.
            _stateMachine.GetRespinsRecoveryToRespin().SetLazyAnimation(GetRespinsRecoveryAnimation);
        }

        private AbstractIntervalAction GetRespinsRecoveryAnimation()
        {
            // The parallel pair lasts at least RespinsWinAnimationDelay even if the switch
            // finishes sooner. _respinsGoing is set only after the switch completes.
            return new ParallelInterval(new FuncIntervalAction(async () =>
            {
                await SwitchToRespinAsync(_responseProvider.Current.RespinsWin);
                _respinsGoing = true;
            }, true), new EmptyIntervalAction(RespinsWinAnimationDelay));
        }

        private Task ShowRespinsPopupAsync()
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new Start(awaiter, 0, 0));
            MachineEnvironment.EventAggregator.SendMessage(new RespinEvents.Start());
            return awaiter.Task;
        }

        private async Task ShowRespinsEndPopupAsync()
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            // The amount is read from the previous response. It is shown in the End popup and sent
            // again in a Win message after the popup's awaiter finishes.
            var respinsWinAmount = _responseProvider.Previous.RespinsWin;
            MachineEnvironment.EventAggregator.SendMessage(new End(awaiter, 0, 0, respinsWinAmount));
            await awaiter.Task;
            MachineEnvironment.EventAggregator.SendMessage(new RespinEvents.End());
            MachineEnvironment.EventAggregator.SendMessage(new Shared.Slot.Events.SlotEvents.Win(respinsWinAmount, 0));
        }

        private async Task ShowRespinsLosePopupAsync()
        {
            // Used when the finishing response has a positive RespinsCompensation. The event's own
            // task is awaited before End is sent.
            var respinsLose = new Slot218Events.ReSpinsLose(_responseProvider.Current.RespinsCompensation);
            MachineEnvironment.EventAggregator.SendMessage(respinsLose);
            await respinsLose.Task;
            MachineEnvironment.EventAggregator.SendMessage(new RespinEvents.End());
        }

        private async Task SwitchToRespinAsync(long respinsWin)
        {
            // The popup task starts first and is awaited only at the end, so the counter,
            // background and field are set up while the popup is shown.
            var popup = ShowRespinsPopupAsync();
            await GameTimer.Wait(DelayBeforePopupAppears);

            MachineEnvironment.EventAggregator.SendMessage(new Shared.Slot.Events.SlotEvents.Win(0, 0));
            _animator.ShowRespins(CurrentResponse.ReSpinCount);
            _animator.SwitchBackground();
            
            // Progress comes from the previous response when there is one, otherwise from the
            // current response.
            var progress = (_responseProvider.Previous ?? _responseProvider.Current).Progress;
            _tetrisController.InitGameField(_responseProvider.Current.TetrisGameField, progress);
            // Run passes 0 here, while recovery passes the current RespinsWin.
            _tetrisController.SetBalance(respinsWin);

            await popup;
            // Engines swap only after the popup completes: engine 0 goes off and the respin
            // engines come on.
            ChangeEngineState(false);
        }

        private async Task SwitchToMainAsync()
        {
            // A positive compensation picks the lose popup, otherwise the end popup is used. The
            // popup runs while the field, progressive and respins display are cleared.
            var popup = _responseProvider.Current.RespinsCompensation > 0  ? ShowRespinsLosePopupAsync() : ShowRespinsEndPopupAsync();

            _tetrisController.Clear();
            // The progressive is cleared only when the response reports that its progress
            // finished; otherwise it is left as is.
            if (_responseProvider.Current.DidFinishProgress)
                _progressive.Clear();
            _animator.HideRespins();

            await popup;
            ChangeEngineState(true);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // The runner's awaiter is held until every branch below has finished, and it is
            // released at the end.
            awaiter.AddRef();
            if (IsStarts)
            {
                await ShowWinAnimForIconsAsync();
                await SwitchToRespinAsync(0);
                _respinsGoing = true;
            }
            // Also runs on the starting spin, right after the switch, and on the finishing spin
            // before switching back, when the count passed is 0.
            if (_respinsGoing)
            {
                // The counter update and the field update run together, and both are awaited
                // before the finish check.
                var setRespinsCountTask = _animator.SetRespinsCountAsync(CurrentResponse.ReSpinCount);
                await _tetrisController.UpdateGameFieldAsync(_responseProvider.Current.TetrisGameField);
                await setRespinsCountTask;
            }
            if (IsFinished)
            {
                await SwitchToMainAsync();
                _respinsGoing = false;
            }
            awaiter.Release();
        }

        /// <summary>
        /// For example, false turns engine 0 off and every engine index in RespinsEngines on; true
        /// reverses both.
        /// </summary>
        private void ChangeEngineState(bool isRegularEngineActive)
        {
            _multiEnvironment.MultiReelEngines.ReelEngines[0].Active = isRegularEngineActive;
            Slot218Constants.RespinsEngines.ForEach(i => { _multiEnvironment.MultiReelEngines.ReelEngines[i].Active = !isRegularEngineActive; });
        }

        private Task ShowWinAnimForIconsAsync()
        {
            var reels = _responseProvider.Current.ViewReels;
            var docsReelEngine = _multiEnvironment.MultiReelEngines.ReelEngines[0];
            for (var reelNumber = 0; reelNumber < reels.Count; ++reelNumber)
            {
                for (var lineNumber = 0; lineNumber < reels[reelNumber].Count; ++lineNumber)
                {
                    // Every cell of the current view reels is checked. Each icon listed in
                    // AllEggsIconIds starts "anim" on engine 0's stopped entity at that reel and
                    // row.
                    if (Slot218Constants.AllEggsIconIds.Contains(reels[reelNumber][lineNumber]))
                    {
                        var entity = docsReelEngine.GetStopedEntity(reelNumber, lineNumber);
                        docsReelEngine.StartAnimation(entity, "anim");
                    }
                }
            }

            _animator.PlayRespinStart();
            return GameTimer.Wait(RespinsWinAnimationDelay);
        }
    }
}
