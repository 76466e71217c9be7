/*
 * Drives one ship on a ColumbusStrike board. The scene object's node state machines play the hit,
 * sink and bomb-throw animations, and a progress bar with a countdown shows health and repair
 * time. OnInitialize caches the animation actions and routes touches and scene events to the
 * public events; PostInitialize then loads a ShipInfo into the bar and timer. DoShot and
 * DoStrikeShot run the hit-then-death-or-recover sequence next to the bomb throw through one
 * ActionActivator, and only when it ends is the damage taken off the bar and ShotCompleted raised.
 * A CountdownWrapper from the supplied factory updates the repair text and refills the bar when it
 * ends; FreezeActive disposes it and keeps the remaining time, and FreezeEnd builds a new one from
 * that time.
 */
using System;
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Events.Filters;
using Monosyne.Fsm;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.Model.ColumbusStrike;
using ZALVETIA.Common.UserInterface.Challenges;
using Slots.Common;
using Slots.Common.RewardsCommon.SkuModel;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Timer;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.ColumbusStrike
{
    [DynamicSceneResource("ColumbusStrike/Boards/{small}Ship.object")]
    [NotUniquePerMoment(40)]
    public class ColumbusStrikeShipUiControl : UiControl
    {
        /// <summary>
        /// Factory for the repair countdown. It is called here once and again in FreezeEnd, because
        /// FreezeActive disposes the current wrapper and sets the field to null.
        /// </summary>
        private readonly Func<CountdownWrapper> _funcCountdownWrapper;
        /// <summary>
        /// Null while the ship is frozen. StartTimer checks _shipFreezed before using it, and
        /// Dispose calls it with a null-conditional.
        /// </summary>
        private CountdownWrapper _countdownWrapper;

        public event Action<int> OnShipClicked;
        public event Action<ContainerNode, int> OnLongTapShipClicked;
        /// <summary>
        /// Raised when a death animation finishes. After a reward death it carries the last DoShot
        /// info; after a strike-shot death it carries an info with empty rewards and only TargetId
        /// set.
        /// </summary>
        public event Action<BombStrikeShotInfo> OnShipSinked;
        /// <summary>
        /// Raised by the bomb's shipHitting scene event, with whether the current shot sinks the
        /// ship.
        /// </summary>
        public event Action<bool> ShipHitting;
        public event Action<int> ShipSanking;
        public event Action<ColumbusStrikeShipUiControl> ShotCompleted;

        /// <summary>
        /// Enter actions of the ship and bomb states, cached in OnInitialize and combined by
        /// CreateShotAction into the shot animation.
        /// </summary>
        private AbstractIntervalAction _hitAction;
        private AbstractIntervalAction _hitOutAction;
        private AbstractIntervalAction _deathAction;
        private AbstractIntervalAction _deathWithRewardAction;
        private AbstractIntervalAction _throwBombAction;

        /// <summary>
        /// Runs the current shot animation on Game.FramePulse. Each shot stops the previous one
        /// first, so at most one is held.
        /// </summary>
        private ActionActivator _actionActivator;

        /// <summary>
        /// Amount taken off the health bar when the shot animation ends. It is computed when the
        /// shot starts.
        /// </summary>
        private int _damageValue;

        private ShipInfo _shipInfo;

        /// <summary>
        /// Set by each shot and changed only by the next shot. While it is true, long taps are
        /// ignored.
        /// </summary>
        private bool _isShipSinking;

        private bool _showTimerAllTime;

        private bool _shipFreezed;

        /// <summary>
        /// Remaining repair time, saved by FreezeActive and reused by FreezeEnd.
        /// </summary>
        private TimeSpan _timeLeft;

        /// <summary>
        /// Info of the last DoShot. DoStrikeShot leaves it unchanged.
        /// </summary>
        private BombStrikeShotInfo _shotInfo;

        public ContainerNode StartFlyPoint => _flyItemStartHolder;

        public int ShipId => _shipInfo.Id;

        /// <summary>
        /// True once the ship has lost health, either from ShipInfo or after any finished shot.
        /// RefreshShip does not reset it.
        /// </summary>
        public bool IsDamaged { get; private set; }

        /// <summary>
        /// Event names of the scene state machines. The methods in the SceneObjectV3 region send
        /// the same strings as literals.
        /// </summary>
        public static class States
        {
            public const String Off = "off";
            public const String On = "on";
            public const String Idle = "idle";
            public const String Hit = "hit";
            public const String HitOut = "hit_out";
            public const String Death = "death";
            public const String DeathWithBenefit = "death_with_benefit";
            public const String Empty = "empty";
            public const String Dim = "dim";
            public const String Hide = "hide";
            public const String Show = "show";
            public const String Direction0 = "direction0";
            public const String Direction1 = "direction1";
            public const String Direction2 = "direction2";
            public const String Freezed = "freezed";
            public const String Up = "up";
            public const String Default = "default";
            public const String Squeeze = "squeeze";
            public const String Throw = "throw";
        }

        public ColumbusStrikeShipUiControl(AbstractNode rootNode, Func<CountdownWrapper> funcCountdownWrapper) : base(rootNode)
        {
            _funcCountdownWrapper = funcCountdownWrapper;
            _countdownWrapper = _funcCountdownWrapper();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The state ids must exist in the scene. The InitializeComponents lookups of _ship and
            // _bomb must have run before this point.
            _hitAction = _ship.StateMachine.FindStateById("hit").EnterAction;
            _hitOutAction = _ship.StateMachine.FindStateById("hit_out").EnterAction;
            _deathAction = _ship.StateMachine.FindStateById("death").EnterAction;
            _deathWithRewardAction = _ship.StateMachine.FindStateById("death_with_benefit").EnterAction;
            _throwBombAction = _bomb.StateMachine.FindStateById("throw").EnterAction;

            // Only the two death actions report completion. The reward death reports _shotInfo,
            // and the plain death reports a new info.
            _deathWithRewardAction.Done += ShipSinkedWithReward;
            _deathAction.Done += SinkShip;

            // A long tap first refreshes the world transform of the fly-start holder and hands it
            // to listeners. It then sends a CancelTouchEvent for the same touch back through the
            // button.
            _shipBtn.TouchEvent += (o, e) => e.FilterEvent<LongTouchEvent>(() =>
            {
                if (_isShipSinking)
                    return;

                _flyItemStartHolder.TransformModel.CalculateWorldParams();
                OnLongTapShipClicked?.Invoke(_flyItemStartHolder, ShipId);
                o.SendEvent(new CancelTouchEvent(e.Touch));
            });
            _shipBtn.Clicked += () =>
            {
                OnShipClicked?.Invoke(_shipInfo.Id);
            };

            // Scene animation events are forwarded by name: shipHitting from the bomb, and
            // shipSank and coinsSqueezeAnim from the ship.
            _bomb.EventFilters.Add(new EventFilterByEventName("shipHitting", () => ShipHitting?.Invoke(_isShipSinking)));
            _ship.EventFilters.Add(new EventFilterByEventName("shipSank", () => ShipSanking?.Invoke(_shipInfo.Id)));
            _ship.EventFilters.Add(new EventFilterByEventName("coinsSqueezeAnim", ShowSqueezeAnimation));
        }

        /// <summary>
        /// Call this after OnInitialize. The flags and the info are stored before InitializeHealth
        /// and InitializeTimer because both read them. A direction other than the three listed
        /// sends no direction event.
        /// </summary>
        public void PostInitialize(ShipInfo info, ShipDirection shipDirection, bool showTimersAllTime, bool isFreezed)
        {

            _shipFreezed = isFreezed;
            _showTimerAllTime = showTimersAllTime;
            _shipInfo = info;
            InitializeHealth();
            InitializeTimer();
            switch(shipDirection)
            {
                case ShipDirection.RightDown:
                    ShipDirection_Direction0();
                    break;
                case ShipDirection.Right:
                    ShipDirection_Direction1();
                    break;
                case ShipDirection.RightUp:
                    ShipDirection_Direction2();
                    break;
            }
        }

        public void DisableClickOnShip()
        {
            _shipBtn.Disabled = true;
        }

        public void EnableClickOnShip()
        {
            _shipBtn.Disabled = false;
        }

        /// <summary>
        /// Sinks the ship outright. The damage is the whole current bar value, so the comparison
        /// passed to CreateShotAction is always true and the plain death action plays. Example: a
        /// bar of 7 gives damage 7 and leaves 0 after the animation.
        /// </summary>
        public void DoStrikeShot(int health)
        {
            _damageValue = (int)_shipProgress.Numeric.Value;
            _isShipSinking = true;
            DisposeActionActivator();
            _actionActivator = new ActionActivator(Game.FramePulse);
            _actionActivator.Ended += () => ShotActionCompleted(null);
            _actionActivator.Action = CreateShotAction((int)_shipProgress.Numeric.Value == _damageValue, true);
            _actionActivator.Start();
        }

        /// <summary>
        /// Damage is the drop from the bar value to the server health. Example: bar 5 and Health 3
        /// give damage 2, so hit then hit_out plays and the bar ends at 3. Health 0 gives damage 5,
        /// equal to the bar, so hit then death_with_benefit plays. _isShipSinking follows
        /// IsDefeated, not this comparison.
        /// </summary>
        public void DoShot(BombStrikeShotInfo shotInfo)
        {
            _damageValue = (int)_shipProgress.Numeric.Value - shotInfo.Health;
            _isShipSinking = shotInfo.IsDefeated;
            _shotInfo = shotInfo;
            DisposeActionActivator();
            _actionActivator = new ActionActivator(Game.FramePulse);
            _actionActivator.Ended += () => ShotActionCompleted(shotInfo);
            _actionActivator.Action = CreateShotAction((int)_shipProgress.Numeric.Value == _damageValue, false);
            _actionActivator.Start();
        }

        /// <summary>
        /// A null wrapper means the ship is already frozen, so a second call does nothing.
        /// </summary>
        public void FreezeActive()
        {
            if (_countdownWrapper == null) return;

            _timeLeft = _countdownWrapper.TimeLeft;
            ShipTimer_Freezed();
            _countdownWrapper.Dispose();
            _countdownWrapper = null;
            _shipFreezed = true;
        }

        /// <summary>
        /// Builds a fresh wrapper and restarts the countdown from the saved time. If FreezeActive
        /// never saved a time, _timeLeft is zero.
        /// </summary>
        public void FreezeEnd()
        {
            _shipFreezed = false;
            _countdownWrapper = _funcCountdownWrapper();
            ShowTimer(DateTime.UtcNow + _timeLeft);
        }

        /// <summary>
        /// Plays the coin squeeze only for a stored shot with a non-zero coin reward.
        /// </summary>
        private void ShowSqueezeAnimation()
        {
            if(_shotInfo != null && _shotInfo.ShotCoinsReward != 0)
            {
                CoinsSqueeze_Squeeze();
            }
        }

        /// <summary>
        /// Groups the ship's hit, followed by either a death or hit_out, in a ParallelInterval with
        /// the bomb throw. strikeShot picks the plain death over the reward death.
        /// </summary>
        private ParallelInterval CreateShotAction(bool isDefeated, bool strikeShot = false)
        {
            var actionList = new List<AbstractIntervalAction>
            {
                new SequenceInterval(_hitAction, isDefeated ? GetDeathAction(strikeShot) : _hitOutAction),
                _throwBombAction,
            };

            return new ParallelInterval(actionList);
        }

        private AbstractIntervalAction GetDeathAction(bool strikeShot)
        {
            return strikeShot ? _deathAction : _deathWithRewardAction;
        }

        /// <summary>
        /// The order matters here. The repair timer check compares the bar with its max before the
        /// damage is subtracted, so the timer starts only when the ship was at full health.
        /// Example: with max 10 and bar 10, a shot down to 8 starts the timer and then sets the bar
        /// to 8; a later shot from 8 does not restart it. A null info from a strike shot never
        /// starts the timer. ShotCompleted listeners still see the old bar value.
        /// </summary>
        private void ShotActionCompleted(BombStrikeShotInfo shotInfo)
        {
            IsDamaged = true;
            DisposeActionActivator();
            if (shotInfo != null && !shotInfo.IsDefeated &&
                _shipProgress.Numeric.Value == _shipProgress.Numeric.Max)
            {
                ShowTimer(DateTime.UtcNow + shotInfo.TimeToRepair);
            }
            ShotCompleted?.Invoke(this);
            _shipProgress.Numeric.Value -= _damageValue;
        }

        private void ShipSinkedWithReward()
        {
            OnShipSinked?.Invoke(_shotInfo);
        }

        private void SinkShip()
        {
            // A strike-shot sink has no shot info, so a new one is built with empty reward sets
            // and the ship id as TargetId.
            OnShipSinked?.Invoke(new BombStrikeShotInfo(null, new SkuRewards(),new SkuRewards()) { TargetId = _shipInfo.Id });
        }

        /// <summary>
        /// The bar ranges from 0 to TotalHealth and is set to the current health.
        /// </summary>
        private void InitializeHealth()
        {
            _shipProgress.Numeric.Max = _shipInfo.TotalHealth;
            _shipProgress.Numeric.Min = 0;
            _shipProgress.Numeric.Value = _shipInfo.Health;
            IsDamaged = _shipInfo.Health != _shipInfo.TotalHealth;
        }

        /// <summary>
        /// An undamaged ship shows the full repair time as static text. A damaged one shows its
        /// time left and counts toward CalculatedEndTime, or toward now plus TimeLeft when frozen;
        /// in the frozen case StartTimer does not run. The timer node is shown when the ship is
        /// damaged or when show-all-time is set.
        /// </summary>
        private void InitializeTimer()
        {
            var time = _shipInfo.TimeToRepair;
            if (_shipInfo.Health != _shipInfo.TotalHealth)
            {
                IsDamaged = true;
                time = _shipInfo.TimeLeft;
                var dateTime = _shipFreezed ? DateTime.UtcNow + _shipInfo.TimeLeft : _shipInfo.CalculatedEndTime;
                ShowTimer(dateTime);
            }
            SetTimeText(ChallengesHelper.GetTimeTexts(time, false));
            if (_showTimerAllTime)
            {
                ShipTimer_Show();
            }
        }

        private void ShowTimer(DateTime dateTime)
        {
            ShipTimer_Show();
            StartTimer(dateTime);
        }

        /// <summary>
        /// Skipped while frozen, when the wrapper is null. Each tick rewrites the time text, and
        /// RefreshShip runs when the countdown ends.
        /// </summary>
        private void StartTimer(DateTime remainingTime)
        {
            if (_shipFreezed) return;

            _countdownWrapper.Initialize(t => SetTimeText(ChallengesHelper.GetTimeTexts(t, false)), remainingTime, RefreshShip);
        }

        /// <summary>
        /// Runs when the countdown ends and the ship is repaired. The bar goes back to full, and
        /// the timer either shows the full repair time again or hides.
        /// </summary>
        private void RefreshShip()
        {
            if (_showTimerAllTime)
            {
                SetTimeText(ChallengesHelper.GetTimeTexts(_shipInfo.TimeToRepair, false));
            }
            else
            {
                ShipTimer_Hide();
            }
            _shipProgress.Numeric.Max = _shipInfo.TotalHealth;
            _shipProgress.Numeric.Min = 0;
            _shipProgress.Numeric.Value = _shipInfo.TotalHealth;
        }

        /// <summary>
        /// Index 1 is labelled hours, 2 minutes and 3 seconds, so at least four entries are read.
        /// With zero hours the two fields show minutes and seconds; otherwise they show hours and
        /// minutes. Example: 01,25,40 gives 01h 25m, and 00,05,09 gives 05m 09s.
        /// </summary>
        private void SetTimeText(IList<String> timeTexts)
        {
            if(timeTexts[1] == "00")
            {
                _minutesTxt.TextLineRenderer.Text = $"{timeTexts[2]}m";
                _secondsTxt.TextLineRenderer.Text = $"{timeTexts[3]}s";
            }
            else
            {
                _minutesTxt.TextLineRenderer.Text = $"{timeTexts[1]}h";
                _secondsTxt.TextLineRenderer.Text = $"{timeTexts[2]}m";
            }
        }

        /// <summary>
        /// Handles a null activator; otherwise stops the running shot animation and drops it.
        /// </summary>
        private void DisposeActionActivator()
        {
            if (_actionActivator == null)
                return;

            _actionActivator.Stop();
            _actionActivator = null;
        }

        /// <summary>
        /// The countdown wrapper is null after FreezeActive, so it is disposed with a
        /// null-conditional.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                DisposeActionActivator();
                _countdownWrapper?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region SceneObjectV3 control

        protected ControlNode _walkthroughMode;
        protected ControlNode _ship;
        protected ControlNode _bomb;
        protected ControlNode _waterRings;
        protected ControlNode _shipDirection;
        protected ControlNode _highlighting;
        protected ControlNode _shipTimer;
        protected ButtonNode _shipBtn;
        protected ControlNode _crashShip;
        protected ControlNode _coinsSqueeze;
        protected ControlNode _flyItemStartHolder;
        protected ProgressBarNode _shipProgress;
        protected BitmapTextNode _secondsTxt;
        protected BitmapTextNode _minutesTxt;
        protected ContainerNode _ice;

        /// <summary>
        /// Each method in this region sends one event name to one node's state machine.
        /// </summary>
        public void WalkthroughMode_Off()
        {
            _walkthroughMode.StateMachine.SendEvent("off");
        }

        public void WalkthroughMode_On()
        {
            _walkthroughMode.StateMachine.SendEvent("on");
        }

        public void Ship_Idle()
        {
            _ship.StateMachine.SendEvent("idle");
        }

        public void Ship_Hit()
        {
            _ship.StateMachine.SendEvent("hit");
        }

        public void Ship_HitOut()
        {
            _ship.StateMachine.SendEvent("hit_out");
        }

        public void Ship_Death()
        {
            _ship.StateMachine.SendEvent("death");
        }

        public void Ship_DeathWithBenefit()
        {
            _ship.StateMachine.SendEvent("death_with_benefit");
        }

        public void Ship_Empty()
        {
            _ship.StateMachine.SendEvent("empty");
        }

        public void Ship_Dim()
        {
            _ship.StateMachine.SendEvent("dim");
        }

        public void WaterRings_Hide()
        {
            _waterRings.StateMachine.SendEvent("hide");
        }

        public void WaterRings_Show()
        {
            _waterRings.StateMachine.SendEvent("show");
        }

        public void ShipDirection_Direction0()
        {
            _shipDirection.StateMachine.SendEvent("direction0");
        }

        public void ShipDirection_Direction1()
        {
            _shipDirection.StateMachine.SendEvent("direction1");
        }

        public void ShipDirection_Direction2()
        {
            _shipDirection.StateMachine.SendEvent("direction2");
        }

        public void Highlighting_Hide()
        {
            _highlighting.StateMachine.SendEvent("hide");
        }

        public void Highlighting_Show()
        {
            _highlighting.StateMachine.SendEvent("show");
        }

        public void ShipTimer_Hide()
        {
            _shipTimer.StateMachine.SendEvent("hide");
        }

        public void ShipTimer_Show()
        {
            _shipTimer.StateMachine.SendEvent("show");
        }

        public void ShipTimer_Freezed()
        {
            _shipTimer.StateMachine.SendEvent("freezed");
        }

        public void ShipBtn_Up()
        {
            _shipBtn.StateMachine.SendEvent("up");
        }

        public void CrashShip_Hide()
        {
            _crashShip.StateMachine.SendEvent("hide");
        }

        public void CrashShip_Show()
        {
            _crashShip.StateMachine.SendEvent("show");
        }

        public void CoinsSqueeze_Default()
        {
            _coinsSqueeze.StateMachine.SendEvent("default");
        }

        public void CoinsSqueeze_Squeeze()
        {
            _coinsSqueeze.StateMachine.SendEvent("squeeze");
        }

        public void Bomb_Default()
        {
            _bomb.StateMachine.SendEvent("default");
        }

        public void Bomb_Throw()
        {
            _bomb.StateMachine.SendEvent("throw");
        }

        /// <summary>
        /// waterRings through flyItemStartHolder are looked up under ship, and the progress bar,
        /// text nodes and ice under shipTimer. Each parent is resolved before its children.
        /// </summary>
        protected override void InitializeComponents()
        {
            _walkthroughMode = _sceneObject.FindById<ControlNode>("walkthroughMode");
            _ship = _sceneObject.FindById<ControlNode>("ship");
            _bomb = _sceneObject.FindById<ControlNode>("bomb");
            _waterRings = _ship.FindById<ControlNode>("waterRings");
            _shipDirection = _ship.FindById<ControlNode>("shipDirection");
            _highlighting = _ship.FindById<ControlNode>("highlighting");
            _shipTimer = _ship.FindById<ControlNode>("shipTimer");
            _shipBtn = _ship.FindById<ButtonNode>("shipBtn");
            _crashShip = _ship.FindById<ControlNode>("crashShip");
            _coinsSqueeze = _ship.FindById<ControlNode>("coinsSqueeze");
            _flyItemStartHolder = _ship.FindById<ControlNode>("flyItemStartHolder");
            _shipProgress = _shipTimer.FindById<ProgressBarNode>("shipProgress");
            _secondsTxt = _shipTimer.FindById<BitmapTextNode>("secondsTxt");
            _minutesTxt = _shipTimer.FindById<BitmapTextNode>("minutesTxt");
            _ice = _shipTimer.FindById<ContainerNode>("ice");
            base.InitializeComponents();
        }

        #endregion
    }
}
