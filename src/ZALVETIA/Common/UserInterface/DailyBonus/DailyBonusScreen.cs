/*
 * Its state is three fields: _spinning, _degreesLeft (NaN while the spin has no target) and
 * _rested, the task FinishWithSegmentAsync hands out. Update reads them each frame and, once the
 * target is met, stops the wheel, sends StopAnimation and completes the task. Nodes are found in
 * InitializeComponents and buttons are wired in OnInitialize, so both must run before Update or
 * any click.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.DailyBonus;
using Slots.Common.Entities.Lobby.UserInfo;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.Model.DailyBonus;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UserInterface.DailyBonus
{
    /// <summary>
    /// The daily bonus wheel. Show starts the screen's animation; the spin button raises SpinBtnClicked and sets the
    /// wheel turning, one turn a second, as the owner's Update calls move it. FinishWithSegmentAsync turns it on to
    /// rest with the won segment under the pointer (at least one more whole turn; the segment's node gives its
    /// angle on the wheel), shows the win on the score bar and ends when the wheel rests. Collect raises
    /// BonusCollected and closes the screen; the close button raises Canceled.
    /// </summary>
    [SceneResource("DailyBonus/scene.object")]
    public class DailyBonusScreen : PopupV3Layout<Unit>, IDailyBonusScreen
    {
        /// <summary>
        /// At 60 frames per second one turn a second is 6 degrees a frame.
        /// </summary>
        private const float DegreesPerSecond = 360;

        protected ControlNode _dailyBonus;
        protected ControlNode _wheel;
        protected ButtonNode _spinBtn;
        protected ButtonNode _collectBtn;
        protected ButtonNode _closeBtn;
        protected ControlNode _bibIndicator;
        protected ControlNode _statusBenefits;
        protected ControlNode _boostMode;
        protected ControlNode _scoreBar;

        private bool _spinning;
        /// <summary>
        /// NaN means no stopping target yet, so Update turns the wheel with no end. A number is the
        /// angle still to turn before rest.
        /// </summary>
        private float _degreesLeft = float.NaN;
        private TaskCompletionSource<bool> _rested;

        public DailyBonusScreen(ContainerNode node) : base(node)
        {
        }

        public event Action SpinBtnClicked;
        public event Action BonusCollected;
        public event Action Canceled;

        public bool BibIndicatorVisible
        {
            get => _bibIndicator.Visible;
            set => _bibIndicator.Visible = value;
        }

        public bool IsStatusBenefitsMode
        {
            set => _statusBenefits.Visible = value;
        }

        public BoostType BoostType
        {
            set => _boostMode.StateMachine.SendEvent(value.ToString());
        }

        public void Show(DailyBonusInfoResponse dailyBonusInfo, ICurrentUserInfo userInfo)
        {
            _dailyBonus.StateMachine.SendEvent(DailyBonusScreenStates.StartAnimation.String());
        }

        public void Update(GameTime time)
        {
            if (!_spinning)
                return;

            var step = DegreesPerSecond * (float) time.ElapsedTime.TotalSeconds;
            // When this frame's step would reach or pass the target, the wheel moves only the
            // remaining degrees, so it lands on the rest angle instead of overshooting by part of
            // a step.
            if (!float.IsNaN(_degreesLeft) && step >= _degreesLeft)
            {
                _wheel.TransformModel.Angle += _degreesLeft;
                _spinning = false;
                _degreesLeft = float.NaN;
                _dailyBonus.StateMachine.SendEvent(DailyBonusScreenStates.StopAnimation.String());
                _rested.TrySetResult(true);
                return;
            }

            _wheel.TransformModel.Angle += step;
            if (!float.IsNaN(_degreesLeft))
                _degreesLeft -= step;
        }

        public Task FinishWithSegmentAsync(DailyBonusWinInfo winInfo)
        {
            // The score bar is filled at once, before the wheel comes to rest. The segment looked
            // up next is the node named Segment followed by the win's SegmentId, which the wheel
            // must contain.
            SetScoreBarValues(winInfo.DailyBonusAmount, winInfo.FriendsBonusAmount, winInfo.FriendsCount, winInfo.HouseBonusAmount,
                winInfo.HousePercent, winInfo.Multiplier, winInfo.TotalWinAmount);

            // The wheel rests when the segment's own angle and the wheel's add up to a whole turn.
            var segmentAngle = _wheel.FindById<ControlNode>("Segment" + winInfo.SegmentId).TransformModel.Angle;
            // Example: a segment at 90 and a wheel at 30 give (-120 % 360 + 360) % 360 = 240,
            // since C#'s % keeps the sign of -120. The added whole turn makes 600 to go, and the
            // wheel ends at 630, which is 270 and with the segment's 90 makes a whole turn.
            var toRest = ((-segmentAngle - _wheel.TransformModel.Angle) % 360 + 360) % 360;
            _degreesLeft = toRest + 360;
            // Setting _spinning here also starts the wheel if the spin button was never pressed,
            // and each call makes a new completion source.
            _spinning = true;
            _rested = new TaskCompletionSource<bool>();
            return _rested.Task;
        }

        public void SetScoreBarValues(long dailyBonusAmount, long friendsBonusAmount, long friendsCount, long houseBonusAmount,
            long housePercent, int multiplier, long totalWinAmount)
        {
            SetText("DailyBonusAmount", dailyBonusAmount.ToCommaSeparatedString());
            SetText("FriendsBonusAmount", friendsBonusAmount.ToCommaSeparatedString());
            SetText("FriendsCount", friendsCount.ToCommaSeparatedString());
            SetText("HouseBonusAmount", houseBonusAmount.ToCommaSeparatedString());
            // Percent and multiplier are formatted directly, so 25 gives "25%" and 3 gives "x3".
            SetText("HousePercent", housePercent + "%");
            SetText("Multiplier", "x" + multiplier);
            SetText("TotalWinAmount", totalWinAmount.ToCommaSeparatedString());
        }

        protected override void InitializeComponents()
        {
            _dailyBonus = _sceneObject.FindById<ControlNode>("DailyBonus");
            _wheel = _dailyBonus.FindById<ControlNode>("Wheel");
            _spinBtn = _dailyBonus.FindById<ButtonNode>("SpinBtn");
            _collectBtn = _dailyBonus.FindById<ButtonNode>("CollectBtn");
            _closeBtn = _dailyBonus.FindById<ButtonNode>("CloseBtn");
            _bibIndicator = _dailyBonus.FindById<ControlNode>("BibIndicator");
            _statusBenefits = _dailyBonus.FindById<ControlNode>("StatusBenefits");
            _boostMode = _dailyBonus.FindById<ControlNode>("BoostMode");
            _scoreBar = _dailyBonus.FindById<ControlNode>("ScoreBar");

            base.InitializeComponents();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _spinBtn.Clicked += SpinBtnOnClicked;
            _collectBtn.Clicked += CollectBtnOnClicked;
            // The close button only raises Canceled; closing the popup is left to whoever handles
            // the event.
            _closeBtn.Clicked += () => Canceled?.Invoke();
        }

        private void SpinBtnOnClicked()
        {
            _dailyBonus.StateMachine.SendEvent(DailyBonusScreenStates.PressSpinButton.String());
            // The wheel starts turning before SpinBtnClicked is raised, so handlers run while it
            // already spins.
            _spinning = true;
            SpinBtnClicked?.Invoke();
        }

        private void CollectBtnOnClicked()
        {
            _dailyBonus.StateMachine.SendEvent(DailyBonusScreenStates.PressCollectButton.String());
            BonusCollected?.Invoke();
            // BonusCollected is raised before closing, so its handlers run while the popup is
            // still open.
            Close(Unit.Nothing);
        }

        private void SetText(string id, string text)
        {
            _scoreBar.FindById<BitmapTextNode>(id).TextRenderer.Text = text;
        }
    }
}
