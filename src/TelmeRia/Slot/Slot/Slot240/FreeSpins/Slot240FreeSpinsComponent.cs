/*
 * Tracks Slot240 free spins. Start or Recovery sets the count and turns the scene on, End turns it
 * off, and each request made while free spins are on lowers the shown count by one. When value 13
 * is on the view reels, Run saves the win lines and clears sub-engine 0's win lines. The
 * FreeSpinAdded handler then adds one spin, plays the counter animation and the saved lines, and
 * releases the message's awaiter. Progress value 7 of a response decides which of the ten symbols
 * are lit and which reel set spins next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot240;
using TelmeRia.Slot.Components;
using Monosyne;
using ReelsEngine.Components;
using Slots.Common;
using SpinResponseExtensions = TelmeRia.Slot.SpinResponseExtensions;

namespace TelmeRia.Slot.Slot.Slot240.FreeSpins
{
    public class Slot240FreeSpinsComponent :
        ListenerSlotComponent,
        IListener<Recovery>,
        IListener<Start>,
        IListener<End>,
        IListener<Slot240Events.FreeSpinAdded>,
        IRunnerComponent
    {
        private const int CounterUpdateDelay = 500;
        /// <summary>
        /// Index of the response progress value that sets symbol states, the next reel set and the
        /// initial reel rows.
        /// </summary>
        private const int FreeSpinsCollectedProgressIndex = 7;

        private readonly IInitialReelsSetter _initialReelsSetter;
        private readonly IFreeSpinsAnimator  _freeSpinsAnimator;
        private readonly ISpinnedReelsComponent _spinnedReels;

        private bool   _freeSpinsOn;
        private int    _freeSpinsCount;
        private List<Line> _winLines;
        private MultiEngineMachineEnvironment _multiEnvironment;

        public Slot240FreeSpinsComponent(IFreeSpinsAnimator freeSpinsAnimator, ISpinnedReelsComponent spinnedReels, IInitialReelsSetter initialReelsSetter)
        {
            _freeSpinsAnimator = freeSpinsAnimator;
            _spinnedReels = spinnedReels;
            _initialReelsSetter = initialReelsSetter;
        }

        public override void Initialize()
        {
            base.Initialize();

            _multiEnvironment = (MultiEngineMachineEnvironment) MachineEnvironment;

            // The initial reel layout is randomised only when the last response still has free
            // spins.
            if (LastResponse?.FreeSpins.Count > 0)
            {
                int startRow = 1;

                // For example, progress 3 gives endRow 10 - 3 + 1 = 8, so rows 1 to 8 are
                // randomised; a higher progress narrows the range.
                int endRow = 10 - SpinResponseExtensions.GetProgressValue(LastResponse, FreeSpinsCollectedProgressIndex) + 1;

                _initialReelsSetter.SetRandom(MachineEnvironment.ReelEngine, startRow, endRow);
            }
        }

        public override void Subscribe()
        {
            base.Subscribe();

            // The counter decrement runs on each request entry; the reel-set switch runs when a
            // free spin exits.
            GameStateMachine.MakeRequest.Entering += OnMakeRequestEntering;
            GameStateMachine.FreeSpin.ParamedExited += OnFreeSpinParamedExited;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Entering -= OnMakeRequestEntering;
                GameStateMachine.FreeSpin.ParamedExited -= OnFreeSpinParamedExited;
            }

            base.Unsubscribe();
        }

        private async void OnMakeRequestEntering()
        {
            if (_freeSpinsOn)
            {
                // The count drops at once but is shown only after the delay; that wait has no
                // cancellation token, so the display always catches up.
                _freeSpinsCount--;
                await GameTimer.Wait(CounterUpdateDelay, null, CancellationToken.None);

                _freeSpinsAnimator.SetFreeSpinsCount(_freeSpinsCount);
            }
        }

        private void OnFreeSpinParamedExited(SpinResponse current, SpinResponse previous)
        {
            // The set id is progress plus one; for example, progress 3 selects reel set 4.
            int spinsCount = SpinResponseExtensions.GetProgressValue(current, FreeSpinsCollectedProgressIndex);
            _spinnedReels.SetSpinnedReels(spinsCount + 1);
        }

        public void Handle(Recovery message)
        {
            // Symbol states are refreshed without awaiting, and the scene switches on without the
            // turn-on delay.
            SetFreeSpins(message.CurrentFreeSpins);
            UpdateIconsAsync();
            _freeSpinsAnimator.RecoverFreeSpinsScene();
        }

        public void Handle(Start message)
        {
            // Skipped when free spins are already on, so a Start after Recovery neither resets the
            // count nor replays the turn-on.
            if (!_freeSpinsOn)
            {
                SetFreeSpins(message.TotalFreeSpins);
                _freeSpinsAnimator.TurnOnFreeSpins();
            }
        }

        public void Handle(End message)
        {
            _freeSpinsOn = false;
            _freeSpinsAnimator.TurnOffFreeSpins();
        }

        public async void Handle(Slot240Events.FreeSpinAdded message)
        {
            // The awaiter is released only inside this branch; without value 13 on the view reels
            // it is left untouched here.
            if (IsHerePlusOneFreeSpin())
            {
                _freeSpinsCount++;
                // Row is the index of value 13 in the last view reel; the animator uses it to pick
                // the scatter.
                int row = CurrentResponse.ViewReels.Last().IndexOf(13);
                await _freeSpinsAnimator.UpdateFreeSpinsCountAsync(_freeSpinsCount, row);

                // Win lines saved by Run play after the counter animation, then are cleared so
                // they do not play again.
                if (_winLines?.Any() == true)
                {
                    await _freeSpinsAnimator.PlayWinLinesAsync(_winLines);
                    _winLines.Clear();
                }

                message.Awaiter.Release();
            }
        }

        private void SetFreeSpins(int freeSpinsCount)
        {
            _freeSpinsOn = true;
            _freeSpinsAnimator.EnableAllSymbols();
            _freeSpinsAnimator.SetFreeSpinsCount(freeSpinsCount);
            _freeSpinsCount = freeSpinsCount;
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            if (_freeSpinsOn)
            {
                // With value 13 on screen, the win lines are copied for the FreeSpinAdded handler
                // before sub-engine 0's list is cleared.
                if (CurrentResponse.WinLines.Any() && IsHerePlusOneFreeSpin())
                {
                    _winLines = new List<Line>(CurrentResponse.WinLines);
                    _multiEnvironment.MultiResponseHolder.SubWinLines[0].Clear();
                }

                // AddRef before the await holds the runner until the symbol states finish
                // updating.
                awaiter.AddRef();
                await UpdateIconsAsync();
                awaiter.Release();
            }
        }

        bool IsHerePlusOneFreeSpin()
        {
            return CurrentResponse.ViewReels.SelectMany(x => x).Contains(13);
        }

        Task UpdateIconsAsync()
        {
            int newIconsSet = SpinResponseExtensions.GetProgressValue(CurrentResponse, FreeSpinsCollectedProgressIndex);

            // Symbols at or above the progress index are active; for example, progress 3 turns
            // symbols 0 to 2 off and 3 to 9 on.
            var isActive = Enumerable.Range(0, 10).Select(i => i >= newIconsSet).ToList();

            return _freeSpinsAnimator.SetSymbolStatesAsync(isActive);
        }
    }
}
