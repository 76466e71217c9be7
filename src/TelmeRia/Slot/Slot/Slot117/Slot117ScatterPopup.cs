/*
 * Runs the wheel-of-fortune popup. Init fills the prize labels from the bet and wires a wheel
 * controller and a frame-driven action player to the wheel node. Show plays the opening
 * animations, WaitForResult swings the wheel back and forth and starts it spinning, and ShowResult
 * stops it on the server's sector and plays the win. Timing comes from awaiting GameTimer, either
 * for fixed constants or for the enter-action durations of scene state machines. Sector clicks
 * come from the wheel controller's SectorChanged event.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Slot.SlotCommon.Slot106;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Sound;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;
using Slots.Common.Utils.AnimatePropertyActions;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot117
{
    [SlotResource("slot/popups/scatter/scene.object")]
    class Slot117ScatterPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// The time constants are in milliseconds. They are passed to GameTimer.Wait, which
        /// elsewhere in the class receives DurationInMilliseconds values.
        /// </summary>
        private const int BACK_ROTATION_TIME = 500;
        private const int FRONT_ROTATION_TIME = 250;
        private const int HELPS_INTERVAL = 700;
        private const int HELPS_INTERUPTION = 250;
        private const int FLY_SCATTER_PAY_DURATION = 600; 
        private const int STOP_WHEEL_OF_FORTUNE_DURATION = 3000;
        /// <summary>
        /// Extra degrees added to one sector's angle for the initial back-swing.
        /// </summary>
        private const int LADY_HELPS_OFFSET = 20;
        /// <summary>
        /// The chance, checked once per result, that the wheel first stops at the next sector index
        /// and then turns one more sector in a help animation.
        /// </summary>
        private const double HELPS_PROBABILITY = 0.2d;
        private int _sectors;
        private int _offset;
        private Vector2D _finalFlyPosition;
        private BitmapTextNode _winText;
        private ControlNode _wheel;
        private RobinHoodWheelController _wheelController;
        /// <summary>
        /// Result indexes in this list never trigger the help feature.
        /// </summary>
        private readonly List<int> _scatterPayIndexes = new List<int> { 1, 3, 4, 6, 8, 10, 11, 13 };
        private ActionActivator _actionActivator;

        #region scene nodes
        private ControlNode _music;
        private ControlNode _click0;
        private ControlNode _click1;
        private ControlNode _winSound;
        private ControlNode _winSparcle;
        private ControlNode _wheelParticle;
        private ControlNode _reticleShow;
        private ControlNode _rays_show;
        private ControlNode _spotlight;
        private ControlNode _confetti;
        private ControlNode _sound_open;
        private ControlNode _Jessica_wheel;
        private ControlNode _scatterPay;
        private List<BitmapTextNode> _x2Cash;
        private List<BitmapTextNode> _x4Cash;
        private List<BitmapTextNode> _x6Cash;
        private BitmapTextNode _scatterPayText;
        private System.Random _random = new System.Random();
        /// <summary>
        /// Sent along with the popup in ShowPopupV3Event. ShowResult checks whether its task is
        /// canceled between steps and returns early if so.
        /// </summary>
        public System.Threading.Tasks.TaskCompletionSource<bool> PopupCompletionSource { get; }
        #endregion

        public Slot117ScatterPopup(ContainerNode node) : base(node)
        {
            PopupCompletionSource = new System.Threading.Tasks.TaskCompletionSource<bool>();
        }

        /// <summary>
        /// Needs InitializeComponents to have run first, because it reads _wheel and the cash label
        /// lists. The action activator starts out holding the back-and-forth swing, which
        /// WaitForResult starts.
        /// </summary>
        public void Init(long totalBet, int sectorsCount, int offset, Vector2D finalFlyPosition, BitmapTextNode winText)
        {
            InitTextFields(totalBet);
            _winText = winText;
            _finalFlyPosition = finalFlyPosition;
            _sectors = sectorsCount;
            _offset = offset;
            _wheelController = new RobinHoodWheelController(_wheel, _sectors, _offset);
            _wheelController.SectorChanged += WheelControllerOnSector;
            _actionActivator = new ActionActivator(_wheel.Game.FramePulse);
            _actionActivator.Action = GetStartRotationAction();
        }

        
        /// <summary>
        /// Each multiplier group shows a multiple of the bet. For example, totalBet 500 gives 1000,
        /// 2000 and 3000 on the x2, x4 and x6 labels.
        /// </summary>
        private void InitTextFields(long totalBet) {
            foreach (var item in _x2Cash) {
                item.TextRenderer.Text = (totalBet * 2).ToCommaSeparatedString();
            }
            foreach (var item in _x4Cash) {
                item.TextRenderer.Text = (totalBet * 4).ToCommaSeparatedString();
            }
            foreach (var item in _x6Cash) {
                item.TextRenderer.Text = (totalBet * 6).ToCommaSeparatedString();
            }
        }
       

        private AbstractIntervalAction GetRotateAction(ControlNode rotatedObject, float rotateTime, float startAngle, float endAngle)
        {
            
            // Interpolates linearly from startAngle to endAngle by progress c and writes each
            // value to the node's angle. For example, 0 to -42 at c = 0.5 gives -21.
            var interpolateIntervalAction = new InterpolateIntervalAction<float>().
                WithParameters(rotateTime, startAngle, endAngle, (a, b, c) => a + (b - a) * c);
            interpolateIntervalAction.ValueChange += x =>
            {
                rotatedObject.TransformModel.Angle = x;
            };

            return interpolateIntervalAction;
        }

        /// <summary>
        /// Posting default before click lets the click state be entered again on each call.
        /// </summary>
        private AbstractIntervalAction GetSoundAction() {
            return new FuncIntervalAction(() => {
                _click0.PostStateMachineEvent("default");
                _click0.PostStateMachineEvent("click");
            }, true);
        }

        private AbstractIntervalAction GetStartRotationAction()
        {
            // This is integer division. With 16 sectors, 360 / 16 = 22, plus 20 gives 42, so the
            // wheel swings to -42 degrees and then back to 0.
            var endAngle = (360 / _sectors + LADY_HELPS_OFFSET) * -1;
            var angles = new List<AbstractIntervalAction>();
            // The swing out and the return run in sequence, each paired with a click sound.
            angles.Add(new ParallelInterval(new AbstractIntervalAction[] { GetSoundAction(), GetRotateAction(_wheel, BACK_ROTATION_TIME, 0, endAngle) }));
            angles.Add(new ParallelInterval(new AbstractIntervalAction[] { GetSoundAction(), GetRotateAction(_wheel, FRONT_ROTATION_TIME, endAngle, 0) }));
            return new SequenceInterval(angles);
        }

        private AbstractIntervalAction GetHelpAction()
        {
            // The start angle is read when the action is built, so the action must be created
            // after the wheel has stopped, as ShowResult does.
            var startAngle = _wheel.TransformModel.Angle;
            // Turns by exactly one sector after a 250 ms pause; for example, 360 / 12 = 30
            // degrees.
            var endAngle = startAngle + 360 / _sectors;
            var angles = new List<AbstractIntervalAction>();
            angles.Add(new EmptyIntervalAction(HELPS_INTERUPTION));
            angles.Add(new ParallelInterval(new AbstractIntervalAction[] { GetSoundAction(), GetRotateAction(_wheel, HELPS_INTERVAL, startAngle, endAngle) }));
            return new SequenceInterval(angles);
        }

        private void WheelControllerOnSector(int sector)
        {
            // Alternates between the two click sounds by sector parity.
            var click = sector % 2 == 0 ? _click0 : _click1;
            click.PostStateMachineEvent("default");
            click.PostStateMachineEvent("click");
        }

        /// <summary>
        /// Starts the music and effects, waits 500 ms, then plays the swing (500 + 250 ms) and
        /// waits it out. It then hands the spin to the wheel controller, lets it run for a second,
        /// and returns 0, which Run passes to SendScatterRequestAsync.
        /// </summary>
        public async Task<int> WaitForResult(System.Threading.CancellationTokenSource cancellationTokenSource)
        {
            _music.PostStateMachineEvent("play_music");
            _wheelParticle.PostStateMachineEvent("particles");
            _Jessica_wheel.PostStateMachineEvent("wof");
            await GameTimer.Wait(BACK_ROTATION_TIME, token: cancellationTokenSource.Token);
            _actionActivator.Start();
            await GameTimer.Wait(BACK_ROTATION_TIME + FRONT_ROTATION_TIME, token: cancellationTokenSource.Token);
            _wheelController.Start(0, 1);
            await GameTimer.Wait(1000, token: cancellationTokenSource.Token);
            return 0;
        }
        
        public async Task Show(TaskCompletionSource<bool> source)
        {
            // The show effects start together. source completes only after the wheel's show event
            // finishes, and the selector awaits it.
            _rays_show.PostStateMachineEvent("show");
            _reticleShow.PostStateMachineEvent("show");
            _spotlight.PostStateMachineEvent("show");
            _sound_open.PostStateMachineEvent("play");
            await _wheel.PostStateMachineEventAsync("show");
            source.SetResult(true);
            _Jessica_wheel.PostStateMachineEvent("show");
        }

        /// <summary>
        /// Listed indexes never get help. Any other index gets it when NextDouble() &lt;= 0.2.
        /// </summary>
        private bool CheckHelpFeature(int index) {
            if (_scatterPayIndexes.Contains(index)) return false;
            return _random.NextDouble() <= HELPS_PROBABILITY;
        }

        public async Task ShowResult(int index, bool isBonus, long prize)
        {
            // Cancellation is checked after every wait, so once this task is canceled the
            // remaining steps are skipped.
            var completion = PopupCompletionSource.Task;
            if (completion.IsCanceled) return;
            var helpsEnable = CheckHelpFeature(index);
            // With help, the wheel first lands on the next index, and the help animation then adds
            // one sector.
            index += helpsEnable ? 1 : 0;
            int duration;
            // The target passed to the controller is (sectors - index) mod sectors. For example,
            // with 16 sectors, index 5 gives 11, index 16 after help gives 0, and index 0 gives 0.
            // The controller reports how long the stop takes, and that duration is awaited.
            _wheelController.Stop((_sectors - index) % _sectors, STOP_WHEEL_OF_FORTUNE_DURATION, out duration);
            await GameTimer.Wait(duration);
            if (completion.IsCanceled) return;
            if (helpsEnable)
            {
                // Built here, after the stop, so GetHelpAction reads the wheel's final angle.
                _actionActivator.Action = GetHelpAction();
                _actionActivator.Start();
                _Jessica_wheel.PostStateMachineEvent("help");
                await GameTimer.Wait(HELPS_INTERVAL + HELPS_INTERUPTION);
            }
            _winSound.PostStateMachineEvent("play");
            _confetti.PostStateMachineEvent("show");
            _winSparcle.PostStateMachineEvent("win");
            // Each wait uses the duration of that state's enter action, so the timing follows the
            // scene data.
            await GameTimer.Wait((int)_winSparcle.StateMachine.FindStateById("win").EnterAction.DurationInMilliseconds);
            if (completion.IsCanceled) return;
            _reticleShow.PostStateMachineEvent("hide");
            _rays_show.PostStateMachineEvent("hide");
            _wheel.PostStateMachineEvent("hide");
            await GameTimer.Wait((int)_wheel.StateMachine.FindStateById("hide").EnterAction.DurationInMilliseconds);
            if (completion.IsCanceled) return;
            // Only a positive prize shows the flying cash label and adds to the footer win text.
            if (prize > 0)
            {
                _spotlight.PostStateMachineEvent("hide");
                await GameTimer.Wait((int)_spotlight.StateMachine.FindStateById("hide").EnterAction.DurationInMilliseconds);
                if (completion.IsCanceled) return;
                _scatterPayText.TextRenderer.Text = prize.ToCommaSeparatedString();
                _scatterPay.PostStateMachineEvent("cash_float");
                await GameTimer.Wait((int)_scatterPay.StateMachine.FindStateById("cash_float").EnterAction.DurationInMilliseconds);
                if (completion.IsCanceled) return;
                long currentCash;
                // Reads the footer win text with thousands separators allowed; if parsing fails,
                // currentCash is 0. For example, "1,250" plus a prize of 300 counts up to 1550.
                long.TryParse(_winText.TextRenderer.Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out currentCash);
                var finalCash = currentCash + prize;
                var activator = new ActionActivator(_scatterPay.Game.FramePulse);
                // The label flies to the center of the footer win text over 600 ms, then the
                // footer digits animate to finalCash over 1000.
                activator.Action = new SequenceInterval(
                    new MoveToPositionActionV3(_scatterPayText, _finalFlyPosition, FLY_SCATTER_PAY_DURATION).
                    WithInterpolateFunction(Vector2D.LinearInterpolation),
                    ActionHelpers.GetAnimateTextLabelDigitAction(_winText, finalCash, 1000));
                activator.Start();
                _scatterPay.PostStateMachineEvent("fly");
                await GameTimer.Wait((int)_scatterPay.StateMachine.FindStateById("fly").EnterAction.DurationInMilliseconds);
                // On cancellation during the fly, the flight-and-count action is ended through its
                // activator.
                if (completion.IsCanceled) {
                    activator.End();
                }
            }
        }

        /// <summary>
        /// Looks up the scene nodes by id. Init depends on these fields being set.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _wheel = FindById<ControlNode>("wheel");
            _music = FindById<ControlNode>("music");
            _click0 = FindById<ControlNode>("click_sound");
            _click1 = FindById<ControlNode>("click_sound2");
            _winSound = FindById<ControlNode>("win_sound");
            _scatterPay = FindById<ControlNode>("scatter_pay");
            _scatterPayText = FindById<BitmapTextNode>("scatter_pay_txt");
            _winSparcle = FindById<ControlNode>("win_sparkle");
            _wheelParticle = FindById<ControlNode>("wheel_particle");
            _reticleShow = FindById<ControlNode>("reticle_show");
            _spotlight = FindById<ControlNode>("spotlight");
            _rays_show = FindById<ControlNode>("rays_show");
            _confetti = FindById<ControlNode>("confetti");
            _sound_open = FindById<ControlNode>("sound_open");
            _Jessica_wheel = FindById<ControlNode>("Jessica_wheel");
            _x2Cash = new List<BitmapTextNode>();
            _x4Cash = new List<BitmapTextNode>();
            _x6Cash = new List<BitmapTextNode>();
            InitTextFields(_x2Cash, "cash_x2_{0}");
            InitTextFields(_x4Cash, "cash_x4_{0}");
            InitTextFields(_x6Cash, "cash_x6_{0}");
        }

        private void InitTextFields(List<BitmapTextNode> collection, string namePattern)
        {
            // Label ids are numbered from 1 upward, such as cash_x2_1 and cash_x2_2. Collecting
            // stops at the first missing number, so any labels after a gap are never filled.
            int index = 1;
            
            while (true)
            {
                var textField = FindById<BitmapTextNode>(string.Format(namePattern, index));
                if (null == textField) {
                    break;
                }
                collection.Add(textField);
                ++index;
            }
        }
    }
}
