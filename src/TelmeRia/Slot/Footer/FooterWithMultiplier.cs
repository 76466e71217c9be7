/*
 * Runs a slot footer that switches between the regular footer scene and a separate free-spins
 * panel. While the free-spins mode is on, it plays a win sequence: first the win divided by the
 * current multiplier, then the full win, then a count-up into balance and total.
 * SetAdditionalFreeSpinsMode toggles the mode. SetFreeSpinsCounter pushes the multiplier into the
 * view, and SetWin starts the sequence. When the view raises AnimationDone, OnAnimationDone hands
 * the stored total to the base footer. PostConstruction has to run before any mode change, because
 * it captures the regular footer and moves the indicator node into the free-spins panel.
 */
namespace TelmeRia.Slot.Footer {
    using TelmeRia.Shared;
    using TelmeRia.Slot.SlotCommon;
    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine.GameMachine;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common;
    using Slots.Common.SlotUi.Footer;
    using System;

    public class FooterWithMultiplier : SpinStopFooter {
        protected ISlotFooter _regularFooter;
        protected AbstractNode _freeSpinsFooter;
        protected FooterWithMultiplierView _view;
        protected readonly MultiplierSoundComponent _soundComponent;

        /// <summary>
        /// Gates StartWinAnimstion; while this is false, SetWin only updates the base footer.
        /// </summary>
        protected bool _isAdditionalfreespinMode;

        /// <summary>
        /// Last win passed to SetWin; when it is zero, OnAnimationDone clears the view's win text.
        /// </summary>
        private long _currentWin;
        /// <summary>
        /// Holds the freeSpinsAmount argument of SetWin, used as the running total; it is handed to
        /// base.SetWin after each animation and again when the mode ends.
        /// </summary>
        protected long _totalWin;

        private AbstractNode _indicatorObj;
        protected Vector2D _indicatorPosition;
        /// <summary>
        /// Set by MoveIndicator; when it is true, SetAdditionalFreeSpinsMode moves the indicator
        /// between Vector2D.Zero and _indicatorPosition.
        /// </summary>
        protected bool _isHasPlaceholderForIndicator;

        public FooterWithMultiplier(bool autoSpinEnabled, AbstractNode freeSpinsFooter, MultiplierSoundComponent soundComponent, FooterWithMultiplierView view, IEventAggregator eventAggregator)
            : base(autoSpinEnabled, eventAggregator) {
            _soundComponent = soundComponent;
            _view = view;
            _freeSpinsFooter = freeSpinsFooter;
        }

        public override void PostConstruction(ISlotFooter scene) {
            base.PostConstruction(scene);
            _regularFooter = SlotFooter;
            // The panel stays hidden until SetAdditionalFreeSpinsMode(true) calls
            // ShowFreeSpinsFooter.
            Utils.SetVisibility(_freeSpinsFooter, false);
            MoveIndicator(_regularFooter.RootComponent, _freeSpinsFooter);
            Utils.CenterScene(_freeSpinsFooter, _freeSpinsFooter.Game);
            // Detached again in Dispose.
            _view.AnimationDone += OnAnimationDone;
        }

        /// <summary>
        /// Reached either when the view finishes its count-up or directly from StartWinAnimstion
        /// for a zero win; either way the base footer is given the accumulated total, not the
        /// single win.
        /// </summary>
        private void OnAnimationDone() {
            if(_currentWin == 0) {
                _view.Win = 0;
            }
            _view.TotalWin = _totalWin;
            base.SetWin(_totalWin, 0);
        }

        /// <summary>
        /// Each of the four transitions runs the base transition first and then sets the matching
        /// state on _spinButton.
        /// </summary>
        public override void ToIdleSpin() {
            base.ToIdleSpin();
            _spinButton.ToEnabledSpin();
        }

        public override void ToBusySpin() {
            base.ToBusySpin();
            _spinButton.ToDisabledSpin();
        }

        public override void ToIdleStop() {
            base.ToIdleStop();
            _spinButton.ToEnabledStop();
        }

        public override void ToBusyStop() {
            base.ToBusyStop();
            _spinButton.ToDisabledStop();
        }

        public override void SetAdditionalFreeSpinsMode(bool enable) {
            if(enable) {
                _isAdditionalfreespinMode = true;
                // Inside a placeholder, a zero position puts the indicator at the placeholder's
                // origin.
                if(_isHasPlaceholderForIndicator) {
                    _indicatorObj.TransformModel.Position = Vector2D.Zero;
                }
                ShowFreeSpinsFooter();
            } else {
                _isAdditionalfreespinMode = false;
                _soundComponent.ResetToFirstSound();
                if(_isHasPlaceholderForIndicator) {
                    // Restores the local position that MoveIndicator saved before reparenting;
                    // without a placeholder, the indicator is never moved back.
                    _indicatorObj.TransformModel.Position = _indicatorPosition;
                }
                HideFreeSpinsFooter();
                // Shows the session total on the base footer, then clears the local and view state
                // so the next free-spins session starts from zero.
                base.SetWin(_totalWin, 0);
                _currentWin = 0;
                _view.TotalWin = 0;
            }
        }

        protected void ShowFreeSpinsFooter() {
            Utils.SetVisibility(_regularFooter.RootComponent, false);
            Utils.SetVisibility(_freeSpinsFooter, true);
        }

        protected virtual void HideFreeSpinsFooter() {
            Utils.SetVisibility(_regularFooter.RootComponent, true);
            Utils.SetVisibility(_freeSpinsFooter, false);
        }

        public override void SetFreeSpinsCounter(int counter, long totalFreeSpins, int increasingFreeSpinMultiplier = 1) {
            base.SetFreeSpinsCounter(counter, totalFreeSpins, increasingFreeSpinMultiplier);
            // Runs the fire animation and restarts the current sound on every call, even when the
            // multiplier has not changed.
            SetMultiplierCount(increasingFreeSpinMultiplier);
        }

        public override void SetBalance(long balance) {
            base.SetBalance(balance);
            _view.Balance = balance;
        }

        /// <summary>
        /// Does not call the base; only the panel's total text changes.
        /// </summary>
        public override void SetTotalWin(long totalWin) {
            _view.TotalWin = totalWin;
        }

        protected virtual void SetMultiplierCount(long count) {
            // ShowFire later copies this value into the panel text, once the background animation
            // has finished.
            _view.MultiplierOnFire = count;
            _view.ShowFire();
            _soundComponent.StopCurrentSound();
            _soundComponent.PlayCurrentSound();
        }

        public override void SetInitMultiplierCount(int count) {
            _view.MultiplierOnPanel = count;
        }

        public override void SetWin(long win, long freeSpinsAmount = 0) {
            // The base footer gets the raw win before the panel animation starts.
            base.SetWin(win, freeSpinsAmount);
            StartWinAnimstion(win, freeSpinsAmount);
        }

        /// <summary>
        /// Example: win 300 with MultiplierOnFire 3 shows 100, plays MultiplyWin, and its callback
        /// then shows 300 and adds 300 to balance and total. With a multiplier of 1, the full win
        /// is shown at once. Integer division truncates, so win 100 with multiplier 3 shows 33.
        /// </summary>
        protected virtual void StartWinAnimstion(long win, long freeSpinsAmount) {
            if(_isAdditionalfreespinMode == false) {
                return;
            }
            _currentWin = win;
            // freeSpinsAmount is treated as an amount of money to display, not a count of spins.
            _totalWin = freeSpinsAmount;

            if(win == 0) {
                OnAnimationDone();
                return;
            }
            PlayWinSound();
            var fullWin = win;
            win /= _view.MultiplierOnFire;
            _view.Win = win;

            Action showMultipliedWinAction = () => {
                _view.SetWinWithAnimation(fullWin);
            };

            if(_view.MultiplierOnFire > 1) {
                _view.MultiplyWin(showMultipliedWinAction);
            } else {
                showMultipliedWinAction();
            }
        }

        protected virtual void PlayWinSound() {
            // Each win advances to the next sound; only leaving the mode resets it to the first
            // one.
            _soundComponent.StopCurrentSound();
            _soundComponent.GoToNextSound();
        }

        /// <summary>
        /// Does nothing if source has no "indicator" node. Otherwise it reparents the node into
        /// dest's placeholder (the id depends on iPad) or, if there is none, centers it
        /// horizontally within dest. Example: dest X 100, dest width 800 and indicator width 200
        /// give X = 100 + 400 − 100 = 400.
        /// </summary>
        private void MoveIndicator(ContainerNode source, AbstractNode dest) {
            _indicatorObj = source.FindById<AbstractNode>("indicator");
            if(_indicatorObj != null) {
                var placeHolder = dest.FindById<AbstractNode>(Utils.IsIPad ? "indicator_holder_iPad" : "indicator_holder");
                if(placeHolder != null) {
                    _isHasPlaceholderForIndicator = true;
                    _indicatorPosition = _indicatorObj.TransformModel.Position;
                    _indicatorObj.Parent.RemoveChild(_indicatorObj);
                    placeHolder.AddChild(_indicatorObj);
                } else {
                    _isHasPlaceholderForIndicator = false;
                    var halfDestWidth = dest.BoundingRect.Size().Width * 0.5f;
                    var halfIndicatorWidth = _indicatorObj.BoundingRect.Width * 0.5f;
                    _indicatorObj.TransformModel.Position = new Vector2D(dest.GetTransformModel().Position.X + halfDestWidth - halfIndicatorWidth, _indicatorObj.TransformModel.Position.Y);
                    _indicatorObj.DrawOrder = 0;
                    if(Utils.IsIPad) {
                        // On iPad, the indicator is lifted by its own height.
                        _indicatorObj.TransformModel.Position -= new Vector2D(0, _indicatorObj.BoundingRect.Height);
                    }
                    _indicatorObj.Parent.RemoveChild(_indicatorObj);
                    dest.AddChild(_indicatorObj);
                }
            }
        }

        public override void Dispose() {
            base.Dispose();
            _view.AnimationDone -= OnAnimationDone;
        }
    }
}
