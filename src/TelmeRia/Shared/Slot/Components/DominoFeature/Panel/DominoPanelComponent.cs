/*
 * Drives the domino panel in the main slot scene, where each board path has a fixed number of
 * domino slots taken from DominoConstants and fills one domino at a time as progress grows.
 * InitPanel rebuilds the panel from restored icons and a progress count, choosing the path and the
 * number of filled slots. IncrementActiveDominoes then adds single dominoes. Two interval actions
 * pause and move to the next path once the current one is full, wrapping to the first after the
 * last. PathIndex and ActiveDominoes are the state all of these read and write. The panel hides
 * during free spins, and its buttons raise map and bet-upgrade events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.DominoFeature.Timer;
using TelmeRia.Slot.Components;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Slots.Common;
using static TelmeRia.Shared.Slot.Components.DominoFeature.DominoEvents;
using GameTimer = Monosyne.GameTimer;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Panel
{
    public class DominoPanelComponent : SlotComponent
    {
        private readonly DominoTimerComponent _timer;
        /// <summary>
        /// _pathItemsCount[i] is the number of domino slots on path i.
        /// </summary>
        private readonly List<int> _pathItemsCount;
        private readonly List<Tuple<int, int>> _dominoesIds;
        public int PathIndex;
        public int ActiveDominoes;
        public int NextDominoState { get; private set; }

        /// <summary>
        /// Per-path rotation angles in degrees, indexed by PathIndex and then by slot index in
        /// GetTargetAngle. The five patterns hold 10, 15, 20, 25 and 30 entries.
        /// </summary>
        private readonly List<List<int>> _pathsAngles = new List<List<int>>()
        {
            new List<int> { 90, 90, 00, -90, 00, 90, 00, -90, 00, 90 }, // NOTE: pattern 0
            new List<int> { 90, 00, 00, 00, 00, 90, 180, 180, 180, 180, 90, 00, 00, 00, 90 }, // NOTE: pattern 1
            new List<int> { 90, 90, 90, 00, -90, -90, -90, 00, 90, 90, 90, 90, 00, -90, -90, -90, 00, 90, 90, 90 }, // NOTE: pattern 2
            new List<int> { 90, 00, 00, 00, 00, 90, 90, 90, 90, 180, 180, 180, 180, 180, -90, -90, 00, 00, 00, 00, 90, 90, 180, 180, -90 }, // NOTE: pattern 3
            new List<int> { 90, 90, 90, 90, 00, -90, 00, -90, 00, -90, 00, 00, 90, 180, 90, 180, 90, 90, 00, 00, -90, 00, -90, 00, -90, 00, 90, 90, 90, 90 } // NOTE: pattern 4
        };

        private DominoPanelUiControl _panelUiControl;
        /// <summary>
        /// Starts enabled, and EnablePanel acts only when this value changes.
        /// </summary>
        private bool _isPanelEnable = true;

        public DominoPanelComponent(DominoTimerComponent timer)
        {
            _timer = timer;
            _pathItemsCount = DominoConstants.BoardDominoesAmountTemplates;
            _dominoesIds = DominoConstants.DominoIds;
        }

        public override void Initialize()
        {
            base.Initialize();

            _panelUiControl = MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<DominoPanelUiControl>();
            _panelUiControl.InfoClicked += OnInfoClicked;
            _panelUiControl.UpgradeDominoClicked += OnUpgradeDominoClicked;
            // The panel's counter is registered with the shared timer once, here.
            _timer.AddCounter(_panelUiControl.Counter);

            MachineEnvironment.SlotScene.FindById<ContainerNode>("domino_panel_placeholder").AddChild(_panelUiControl);
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.FreeSpinRecovery.Exited += OnFreeSpinsStarted;
            GameStateMachine.ScatterToFreeSpin.Finished += OnFreeSpinsStarted;
            GameStateMachine.EndOfFreeSpins.Exited += OnFreeSpinsFinished;
        }

        public override void Unsubscribe()
        {
            // These checks cover an Unsubscribe that runs before the state machine or panel
            // control has been set.
            if (GameStateMachine != null)
            {
                GameStateMachine.FreeSpinRecovery.Exited -= OnFreeSpinsStarted;
                GameStateMachine.ScatterToFreeSpin.Finished -= OnFreeSpinsStarted;
                GameStateMachine.EndOfFreeSpins.Exited -= OnFreeSpinsFinished;
            }

            if (_panelUiControl != null)
            {
                _panelUiControl.InfoClicked -= OnInfoClicked;
                _panelUiControl.UpgradeDominoClicked -= OnUpgradeDominoClicked;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// restoredIcons must hold at least as many entries as the active domino count derived from
        /// currentProgress, because the loop indexes it up to ActiveDominoes.
        /// </summary>
        public void InitPanel(List<int> restoredIcons, int currentProgress)
        {
            int lastTopValue = 0;
            var invertList = GetNeedInvertList(restoredIcons);

            // GetPathIndex also sets ActiveDominoes, so it must run before the loop below reads
            // that count.
            PathIndex = GetPathIndex(currentProgress);
            _panelUiControl.SetPath(PathIndex);

            for (int i = 0; i < _pathItemsCount[PathIndex]; i++)
            {
                if (i < ActiveDominoes)
                {
                    int dominoLogicId = restoredIcons[i];
                    int dominoTopValue = _dominoesIds[dominoLogicId].Item1;
                    int dominoBottomValue = _dominoesIds[dominoLogicId].Item2;
                    if (invertList[i])
                    {
                        DominoHelper.SwitchDominoSides(ref dominoTopValue, ref dominoBottomValue);
                    }

                    // A domino with a blank top is drawn as a double of the previous top value, or
                    // as 1-1 when there is none yet. For example, after a top of 4, a 0-3 domino
                    // is shown as 4-4.
                    if (dominoTopValue == 0)
                    {
                        if (lastTopValue == 0)
                        {
                            lastTopValue = 1;
                        }

                        dominoTopValue = dominoBottomValue = lastTopValue;
                    }

                    lastTopValue = dominoTopValue;
                    _panelUiControl.ShowDomino(PathIndex, i, dominoTopValue, dominoBottomValue);
                }
                else
                {
                    _panelUiControl.HideDomino(PathIndex, i);
                }
            }

            // The last shown top value sets the next-domino indicator, and with no active dominoes
            // it stays 0.
            SetNextDominoState(lastTopValue);
        }

        /// <summary>
        /// Decides for each restored icon whether to flip it so its bottom meets the previously
        /// exposed top. The first icon is never flipped, and a top of 0 on it counts as 1. An icon
        /// equal to the last id-table index is never flipped and leaves the exposed value
        /// unchanged. After an exposed 3, a 5-3 (top 5, bottom 3) stays and exposes 5, while a 3-6
        /// is flipped and exposes 6. Empty input yields an empty list.
        /// </summary>
        private List<bool> GetNeedInvertList(List<int> restoredIcons)
        {
            var items = new List<bool>();
            if (!restoredIcons.Any())
            {
                return items;
            }

            items.Add(false);
            int prevItemTopValue = _dominoesIds[restoredIcons.First()].Item1;
            if (prevItemTopValue == 0)
            {
                prevItemTopValue = 1;
            }

            for (int i = 1; i < restoredIcons.Count; i++)
            {
                var item = restoredIcons[i];
                if (item == _dominoesIds.Count - 1)
                {
                    items.Add(false);
                    continue;
                }

                if (_dominoesIds[item].Item2 == prevItemTopValue)
                {
                    items.Add(false);
                    prevItemTopValue = _dominoesIds[item].Item1;
                }
                else
                {
                    items.Add(true);
                    prevItemTopValue = _dominoesIds[item].Item2;
                }
            }

            return items;
        }

        /// <summary>
        /// Walks the cumulative slot totals of the paths and returns the first path whose total
        /// exceeds currentProgress. As a side effect it sets ActiveDominoes to the progress left
        /// within that path. With paths of 10 and 15, a progress of 12 gives path 1 with 2 active
        /// dominoes. If progress reaches the total of all paths, the index stays 0 and
        /// ActiveDominoes becomes progress minus that total.
        /// </summary>
        private int GetPathIndex(int currentProgress)
        {
            int progressLimit = 0;
            int pathIndex = 0;
            int totalSpot = 0;
            for (int i = 0; i < _pathItemsCount.Count; i++)
            {
                progressLimit += _pathItemsCount[i];
                if (currentProgress >= progressLimit)
                {
                    totalSpot += _pathItemsCount[i];
                    continue;
                }

                pathIndex = i;
                break;
            }

            ActiveDominoes = currentProgress - totalSpot;
            return pathIndex;
        }

        private void SetNextDominoState(int stateId)
        {
            NextDominoState = stateId;
            _panelUiControl.SetNextDomino(stateId);
        }

        /// <summary>
        /// Sides of zero or below are shown as 1-1. The domino fills the slot at the current
        /// ActiveDominoes index before the count grows, and its top after any flip becomes the
        /// next-domino state.
        /// </summary>
        public void IncrementActiveDominoes(int top, int bottom, bool isNeedInvert)
        {
            if (top <= 0 || bottom <= 0)
            {
                top = bottom = 1;
            }

            if (isNeedInvert)
            {
                DominoHelper.SwitchDominoSides(ref top, ref bottom);
            }

            _panelUiControl.ShowDomino(PathIndex, ActiveDominoes, top, bottom);
            SetNextDominoState(top);
            ActiveDominoes++;
        }

        /// <summary>
        /// Yields a 500 ms pause only when the current path is full, and otherwise finishes at
        /// once. It reads ActiveDominoes when run, so if IncrementPanelState runs first, the count
        /// is already reset and no pause happens.
        /// </summary>
        public AbstractIntervalAction GetIncrementPanelDelayAction()
        {
            return new Monosyne.Actions.FuncIntervalAction(async () =>
            {
                if (ActiveDominoes < _pathItemsCount[PathIndex])
                {
                    return;
                }

                await GameTimer.Wait(500, MachineEnvironment.Game.FramePulse);
            }, true);
        }

        /// <summary>
        /// Once the current path is full, this clears the next-domino state, moves to the next
        /// path, waits for the path switch to play and hides all of that path's slots. Past the
        /// last path, the whole panel resets instead, including the counter.
        /// </summary>
        public AbstractIntervalAction IncrementPanelState()
        {
            return new Monosyne.Actions.FuncIntervalAction(async () =>
            {
                if (ActiveDominoes < _pathItemsCount[PathIndex])
                {
                    return;
                }

                SetNextDominoState(0);
                ActiveDominoes = 0;
                PathIndex++;

                if (PathIndex >= _pathItemsCount.Count)
                {
                    ResetPanel();
                    return;
                }

                await _panelUiControl.SetPathAsync(PathIndex);
                for (int i = 0; i < _pathItemsCount[PathIndex]; i++)
                {
                    _panelUiControl.HideDomino(PathIndex, i);
                }
            }, true);
        }

        /// <summary>
        /// Returns to path 0 with no dominoes, clears the next-domino indicator and resets the
        /// counter.
        /// </summary>
        public void ResetPanel()
        {
            SetNextDominoState(0);
            ActiveDominoes = 0;
            PathIndex = 0;
            _panelUiControl.SetPath(PathIndex);
            _panelUiControl.Counter.Reset();
            for (int i = 0; i < _pathItemsCount[0]; i++)
            {
                _panelUiControl.HideDomino(PathIndex, i);
            }
        }

        /// <summary>
        /// A real change also unhides the panel through ShowPanel, while repeating the current
        /// value does nothing.
        /// </summary>
        public void EnablePanel(bool enable)
        {
            if (_isPanelEnable == enable)
            {
                return;
            }

            _isPanelEnable = enable;

            ShowPanel();
        }

        public ControlNode GetDomino(int index)
        {
            return _panelUiControl.GetDominoItem(PathIndex, index);
        }

        /// <summary>
        /// Reads the angle for a slot on the current path, so the index must be below that
        /// pattern's entry count.
        /// </summary>
        public int GetTargetAngle(int index)
        {
            return _pathsAngles[PathIndex][index];
        }

        private void OnFreeSpinsStarted()
        {
            _panelUiControl.Hidden = true;
        }

        private void OnFreeSpinsFinished()
        {
            ShowPanel();
        }

        /// <summary>
        /// Unhides the panel and reapplies the enabled or disabled look, which restores it after
        /// free spins have hidden it.
        /// </summary>
        private void ShowPanel()
        {
            _panelUiControl.Hidden = false;

            if (_isPanelEnable)
            {
                _panelUiControl.SetEnableState();
            }
            else
            {
                _panelUiControl.SetDisableState();
            }
        }

        private void OnInfoClicked()
        {
            // The map opened from the info button shows without the segment animation.
            MachineEnvironment.EventAggregator.SendMessage(new ShowMapEvent(false));
        }

        private void OnUpgradeDominoClicked()
        {
            MachineEnvironment.EventAggregator.SendMessage<UpgradeBetEvent>();
        }

        public void EnableUpgradeDomino()
        {
            _panelUiControl.EnableUpgradeButton();
        }

        public void DisableUpgradeDomino()
        {
            _panelUiControl.DisableUpgradeButton();
        }

        public void ActivateGoldDomino()
        {
            _panelUiControl.ActivateGoldDomino();
        }

        public void DeactivateGoldDomino()
        {
            _panelUiControl.DeactivateGoldDomino();
        }

        public void SetUpgradeDominoesAmount(int value)
        {
            try
            {
                _panelUiControl.SetUpgradeDominoCounterWithAnimation(value, MachineEnvironment.CancellationTokenSource.Token);
            }
            catch (System.OperationCanceledException) { }
        }
    }
}
