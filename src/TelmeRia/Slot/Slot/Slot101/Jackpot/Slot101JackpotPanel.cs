/*
 * Shows a jackpot panel that cycles through doubloon tiers, from "ANY 6" up to "ANY 10+", and
 * displays each tier's prize pool on a row of cloned digit cells. Draw works as the clock: after
 * ShowDelay seconds in Show it moves to ToNext and plays the hide animation. OnHideDone moves to
 * the next tier and plays show, and OnShowDone returns to Show and runs any pending Shift. Shift
 * moves the shown pool upward in three steps and is put off through _isNeedToShift if asked for
 * mid-transition. SetMultipliers and JackpotsUpdate must have set both arrays before
 * CurrentPrizePool is read.
 */
using System;
using System.Threading;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Graphics;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common.ShiftedCounter;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot101.Jackpot
{
    internal class Slot101JackpotPanel : AbstractNode
    {
        /// <summary>
        /// The panel is in None until the first Draw. Disabled blocks the timer and shifts until
        /// SetActive(true).
        /// </summary>
        private enum PanelStates
        {
            None,
            Disabled,
            Show,
            ToNext,
            Shift
        }

        /// <summary>
        /// Seconds each tier stays on screen before the hide animation starts.
        /// </summary>
        private const int ShowDelay = 6;
        
        /// <summary>
        /// Number of digit cells cloned from the template text field.
        /// </summary>
        private const int DigitalCount = 50;

        private const string AnimShow = "anim_show";
        
        private const string AnimHide = "anim_hide";

        /// <summary>
        /// Tier labels. _prizePoolIncrease runs in parallel and gives the percent of total bet that
        /// Shift adds for each tier.
        /// </summary>
        private readonly int[] _doubloonsIcons = {6, 7, 8, 9, 10};

        private readonly double[] _prizePoolIncrease = {1, 1, 0.5, 0.3, 0.2};

        private readonly CancellationTokenSource _cancellationTokenSource;

        private readonly ControlNode _scene;
        
        private ControlNode _doubloon;
        
        private ControlNode _animDoubloon;

        private ContainerNode _txtPlaceholder;

        private BitmapTextNode _doubloonTxt;

        /// <summary>
        /// Starts at -1 so the first NextJackpotInfo selects index 0.
        /// </summary>
        private int _currentIndex = -1;

        private double[] _jackpots;

        private double[] _multipliers;

        private long _totalBet;

        private Slot101LineCells _line;

        private double _timeToChange;

        private PanelStates _panelState;

        private bool _isNeedToShift;

        public AbstractNode Container => _txtPlaceholder;

        /// <summary>
        /// With jackpots[0] = 1000, a total bet of 200 and a multiplier of 5, the pool is
        /// 1000+200*5 = 2000.
        /// </summary>
        private double CurrentPrizePool => _jackpots[_currentIndex] + _totalBet * _multipliers[_currentIndex];

        public Slot101JackpotPanel(ControlNode scene, CancellationTokenSource cancellationTokenSource) : base(scene.Game)
        {
            _scene = scene;
            _cancellationTokenSource = cancellationTokenSource;
            InitializeComponents();
            CreateLineCells();
        }

        private void InitializeComponents()
        {
            _animDoubloon = _scene.BfSearch<ControlNode>("doubloon_anim");
            _doubloon = _scene.BfSearch<ControlNode>("any_doubloon");
            _txtPlaceholder = _doubloon.BfSearch<ContainerNode>("digital_placeholder");
            _doubloonTxt = _doubloon.BfSearch<BitmapTextNode>("any_txt");

            _doubloon.StateMachine.FindStateById<AbstractState>(AnimHide).EnterAction.Done += OnHideDone;
            _doubloon.StateMachine.FindStateById<AbstractState>(AnimShow).EnterAction.Done += OnShowDone;
        }

        private void CreateLineCells()
        {
            var refTextField = _txtPlaceholder.BfSearch<BitmapTextNode>("digital_txt");
            refTextField.TextRenderer.Text = string.Empty;
            var lineCells =
                CloningTextFieldFactory.Clone(refTextField, _txtPlaceholder, DigitalCount);
            _line = new Slot101LineCells(refTextField.TextRenderer.Size, lineCells, _cancellationTokenSource);
        }

        private void OnShowDone()
        {
            // While disabled, the panel stays Disabled and a pending shift is left unrun.
            if (_panelState == PanelStates.Disabled || _cancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            _panelState = PanelStates.Show;

            if (_isNeedToShift)
            {
                _isNeedToShift = false;
                Shift();
            }
        }

        private void OnHideDone()
        {
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            // The tier still advances and the show animation still plays when disabled; only the
            // doubloon animation restart is skipped.
            NextJackpotInfo();
            _doubloon.PostStateMachineEvent(AnimShow);
            if (_panelState == PanelStates.Disabled)
            {
                return;
            }

            _animDoubloon.PostStateMachineEvent("start");
        }

        public void NextJackpotInfo()
        {
            // Wraps after the last tier, so index 4 is followed by index 0.
            if (++_currentIndex >= _doubloonsIcons.Length)
            {
                _currentIndex = 0;
            }

            var txt = "ANY " + _doubloonsIcons[_currentIndex];
            // The last tier is open-ended and reads "ANY 10+".
            if (_currentIndex == _doubloonsIcons.Length - 1)
            {
                txt = txt + "+";
            }
            _doubloonTxt.TextRenderer.Text = txt;
            RowUpdate();
        }

        private void RowUpdate()
        {
            var currentPrizePool = CurrentPrizePool;

            // The row shows whole numbers only, so 2000.7 is shown as 2000.
            _line.Update(Math.Floor(currentPrizePool));
        }

        public void SetActive(bool enable)
        {
            if (enable)
            {
                _panelState = PanelStates.Show;
                _scene.PostStateMachineEvent("default");
                _animDoubloon.PostStateMachineEvent("start");
            }
            else
            {
                _panelState = PanelStates.Disabled;
                _scene.PostStateMachineEvent("dimmed");
                _animDoubloon.PostStateMachineEvent("stop");
                _isNeedToShift = false;
            }
        }

        public override void Draw(RenderContext renderContext)
        {
            base.Draw(renderContext);
            if (_panelState == PanelStates.Disabled)
                return;

            var globalTime = Game.GameTime.TotalTime.TotalSeconds;

            // The first Draw after construction starts the show timer instead of switching at
            // once.
            if (_panelState == PanelStates.None)
            {
                _panelState = PanelStates.Show;
                _timeToChange = globalTime + ShowDelay;
            }
            else if (_panelState == PanelStates.Show && globalTime > _timeToChange)
            {
                _panelState = PanelStates.ToNext;
                _timeToChange = globalTime + ShowDelay;
                _animDoubloon.PostStateMachineEvent("stop");
                _doubloon.PostStateMachineEvent(AnimHide);
            }
        }

        /// <summary>
        /// From Show it runs the animation; from ToNext it only marks a shift for OnShowDone; from
        /// Disabled, Shift or None it does nothing.
        /// </summary>
        public async void Shift()
        {
            switch (_panelState)
            {
                case PanelStates.Disabled:
                    return;
                case PanelStates.Show:
                    _panelState = PanelStates.Shift;
                    var prizePool = CurrentPrizePool;
                    // Tier index 2 with a total bet of 200 gives 200*0.5/100 = 1, shown over three
                    // steps of 1/3 each. Only the digits change; CurrentPrizePool stays the same.
                    var shiftStep = _totalBet * (_prizePoolIncrease[_currentIndex] / 100f);
                    var endPrizePool = prizePool + shiftStep;
                    var timeShift = shiftStep / 3f;

                    for (var i = 0; i < 3; i++)
                    {
                        // The last step lands exactly on the end value, so rounding in the added
                        // thirds cannot drift.
                        if (i + 1 == 3)
                        {
                            prizePool = endPrizePool;
                        }
                        else
                        {
                            prizePool += timeShift;
                        }

                        if (_panelState == PanelStates.ToNext)
                        {
                            break;
                        }

                        await _line.Shift(Math.Floor(prizePool));
                        // On cancellation it returns at once, and the state stays Shift.
                        if (_cancellationTokenSource.IsCancellationRequested) return;
                    }
                    
                    // If SetActive(false) ran during an await, the panel stays Disabled rather
                    // than returning to Show.
                    if (_panelState != PanelStates.Disabled)
                    {
                        _panelState = PanelStates.Show;
                    }
                    break;
                case PanelStates.ToNext:
                    _isNeedToShift = true;
                    break;
            }
        }

        public void SetMultipliers(double[] multipliers)
        {
            _multipliers = multipliers;
        }

        public void JackpotsUpdate(double[] jackpots, long totalBet)
        {
            _jackpots = jackpots;
            _totalBet = totalBet;
        }

        public void JackpotReset(int index)
        {
            // Only the base jackpot is zeroed; the row shows the change at the next RowUpdate.
            _jackpots[index] = 0;
        }

        public void TotalBetUpdate(long totalBet)
        {
            _totalBet = totalBet;
            // The row is redrawn at once, because the multiplier part of the pool depends on the
            // bet.
            RowUpdate();
        }
    }
}
