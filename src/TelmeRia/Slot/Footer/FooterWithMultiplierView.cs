/*
 * Drives the free-spins panel display. It binds text and animation nodes by id and keeps numeric
 * values behind properties whose setters rewrite the text. Animations are chained through one-shot
 * Done subscriptions. MultiplyWin plays the multiplier animation and then runs its callback.
 * SetWinWithAnimation plays the win stars; when they finish, AddCoins plays the total stars and
 * counts balance and total up, then raises AnimationDone. ShowFire copies MultiplierOnFire into
 * MultiplierOnPanel after the background delay animation.
 */
namespace TelmeRia.Slot.Footer {
    using TelmeRia.Minigame;
    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Events;
    using Monosyne.Ext.Utils;
    using Monosyne.Renderers;
    using Monosyne.Scene.V3;
    using System;
    using System.Collections.Generic;

    public class FooterWithMultiplierView {
        /// <summary>
        /// Length of both count-up animations built in BuildAddPointsAction.
        /// </summary>
        protected const int IncrementingDigitActionDuration = 1000;

        private readonly List<BitmapTextNode> _multiplierTexts;
        private readonly BitmapTextNode _balanceText;
        protected readonly BitmapTextNode _winText;
        private readonly BitmapTextNode _totalWinText;
        private readonly BitmapTextNode _multiplierTextOnFire;
        private readonly ControlNode _multiplierBackground;
        private readonly ControlNode _multiplierFireAnimation;
        private readonly ControlNode _multiplyWinAnimation;
        private readonly ControlNode _multiplierStars;
        private readonly ControlNode _winStars;
        private readonly ControlNode _totalWinStars;
        private readonly AbstractIntervalAction _myltiplyWinAnimationAction;
        private readonly AbstractIntervalAction _winStarsAnimationAction;
        private readonly AbstractIntervalAction _multiplierBackgroundDelayAction;
        /// <summary>
        /// Starts as an activator with no action, so the first AddCoins has one to Stop.
        /// </summary>
        protected ActionActivator _actionActivator = new ActionActivator(new ManualFramePulse(), null);

        protected long _win;
        private long _totalWin;
        private long _multiplierOnFire;
        private long _balance;
        private long _multiplierOnPanel;

        /// <summary>
        /// The empty default delegate lets AddCoins raise the event without a null check.
        /// </summary>
        public event Action AnimationDone = delegate { };

        public FooterWithMultiplierView(AbstractNode footerNode) {
            if(footerNode == null) {
                throw new ArgumentNullException("footerNode");
            }
            _multiplyWinAnimation = footerNode.FindById<ControlNode>("multiplier_text_anim");
            _myltiplyWinAnimationAction = _multiplyWinAnimation.StateMachine.FindStateById("anim").EnterAction;
            _multiplierTexts = footerNode.FindAllById<BitmapTextNode>("multiplier_text");
            _balanceText = footerNode.FindById<BitmapTextNode>("balance_text");
            _winText = footerNode.FindById<BitmapTextNode>("win_text");
            _totalWinText = footerNode.FindById<BitmapTextNode>("total_win_text");
            _multiplierFireAnimation = footerNode.FindById<ControlNode>("multiplyLabel");
            _multiplierBackground = footerNode.FindById<ControlNode>("multiplier_bg");
            _multiplierBackgroundDelayAction = _multiplierBackground.StateMachine.FindStateById("anim_0").EnterAction;
            _multiplierStars = footerNode.FindById<ControlNode>("stars_0");
            _winStars = footerNode.FindById<ControlNode>("stars_1");
            _totalWinStars = footerNode.FindById<ControlNode>("stars_2");
            _winStarsAnimationAction = _winStars.StateMachine.FindStateById("show").EnterAction;
            _multiplierTextOnFire = _multiplierFireAnimation.FindById<BitmapTextNode>("multiplierText");
            Win = Balance = TotalWin = MultiplierOnPanel = 0;
            // Starts at 1 so that dividing the win in the footer leaves it unchanged until a
            // multiplier is set.
            MultiplierOnFire = 1;
        }

        public long Balance {
            get {
                return _balance;
            }
            set {
                _balance = value;
                _balanceText.TextLineRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(_balance);
            }
        }

        public long MultiplierOnFire {
            get {
                return _multiplierOnFire;
            }
            set {
                _multiplierOnFire = value;
                // Example: 3 with the default symbol gives "MULTIPLIER = X3".
                _multiplierTextOnFire.TextLineRenderer.Text = string.Format("MULTIPLIER = {0}{1}", MultiplierSymbol, _multiplierOnFire);
            }
        }

        public long MultiplierOnPanel {
            get {
                return _multiplierOnPanel;
            }
            set {
                _multiplierOnPanel = value;
                // Example: 2 writes "X2" to every "multiplier_text" node; 0 or less writes empty
                // text.
                var multiplierText = value > 0 ? "X" + _multiplierOnPanel.ToString() : string.Empty;
                foreach(var multiplierText1 in _multiplierTexts) {
                    multiplierText1.TextLineRenderer.Text = multiplierText;
                }
            }
        }

        public long TotalWin {
            get {
                return _totalWin;
            }
            set {
                _totalWin = value;
                _totalWinText.TextLineRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(_totalWin);
            }
        }

        public long Win {
            get {
                return _win;
            }
            set {
                _win = value;
                _winText.TextLineRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(_win);
            }
        }

        /// <summary>
        /// Overriding this changes only the fire text; the panel text always uses "X".
        /// </summary>
        protected virtual string MultiplierSymbol { get { return "X"; } }

        public void SetWinWithAnimation(long value) {
            // Subscribes before sending the events so the show animation's Done is caught; sending
            // "default" then "show" restarts the stars.
            EventUtils.SubscribeFireOnceEvent(x => _winStarsAnimationAction.Done += x, x => _winStarsAnimationAction.Done -= x, () => AddCoins(value));
            _winStars.StateMachine.SendEvent(new ParamEvent<string>("default"));
            _winStars.StateMachine.SendEvent(new ParamEvent<string>("show"));
            Win = value;
        }

        /// <summary>
        /// Order matters. The action is built from the current balance and total as start values.
        /// The previous count-up is stopped, the texts are reset to those values, and then the new
        /// count starts. Example: balance 1000, total 200 and value 300 count 1000→1300 and
        /// 200→500, and the fields end at 1300 and 500.
        /// </summary>
        private void AddCoins(long value) {
            _totalWinStars.StateMachine.SendEvent(new ParamEvent<string>("default"));
            _totalWinStars.StateMachine.SendEvent(new ParamEvent<string>("show"));
            var addPointsAction = BuildAddPointsAction(value);
            Action onAnimDone = null;
            onAnimDone = () => {
                AnimationDone();
                addPointsAction.Done -= onAnimDone;
            };
            addPointsAction.Done += onAnimDone;
            _actionActivator.Stop();
            TotalWin = _totalWin;
            Balance = _balance;
            _actionActivator = new ActionActivator(_totalWinText.Game.FramePulse, addPointsAction);
            _actionActivator.Start();
            _balance += value;
            _totalWin += value;
        }

        protected virtual AbstractIntervalAction BuildAddPointsAction(long value) {
            var incrementingBalanceAction = new IncrementingDigitAction(_balanceText, _balance, _balance + value, IncrementingDigitActionDuration);
            var incrementingTotalWinAction = new IncrementingDigitAction(_totalWinText, _totalWin, _totalWin + value, IncrementingDigitActionDuration);
            // Both counts run in parallel for the same duration.
            return new ParallelInterval(incrementingTotalWinAction, incrementingBalanceAction);
        }

        public void ShowFire() {
            // The panel text updates only after the background's "anim_0" enter action is done.
            EventUtils.SubscribeFireOnceEvent(x => _multiplierBackgroundDelayAction.Done += x, x => _multiplierBackgroundDelayAction.Done -= x, () => MultiplierOnPanel = MultiplierOnFire);
            _multiplierBackground.StateMachine.SendEvent(new ParamEvent<string>("default"));
            _multiplierBackground.StateMachine.SendEvent(new ParamEvent<string>("anim_0"));
            _multiplierFireAnimation.StateMachine.SendEvent(new ParamEvent<string>("hide"));
            _multiplierFireAnimation.StateMachine.SendEvent(new ParamEvent<string>("anim"));
        }

        public void MultiplyWin(Action callback) {
            // The callback runs once, when the multiplier text animation finishes.
            EventUtils.SubscribeFireOnceEvent(x => _myltiplyWinAnimationAction.Done += x, x => _myltiplyWinAnimationAction.Done -= x, callback);
            _multiplierBackground.StateMachine.SendEvent(new ParamEvent<string>("anim_1"));
            _multiplierStars.StateMachine.SendEvent(new ParamEvent<string>("default"));
            _multiplierStars.StateMachine.SendEvent(new ParamEvent<string>("show"));
            _multiplyWinAnimation.StateMachine.SendEvent(new ParamEvent<string>("default"));
            _multiplyWinAnimation.StateMachine.SendEvent(new ParamEvent<string>("anim"));
        }
    }
}
