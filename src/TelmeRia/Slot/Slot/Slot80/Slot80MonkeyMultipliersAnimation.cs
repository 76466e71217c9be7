/*
 * Plays the multiplier feature for one spin. It holds the spin button and plays the feature video.
 * After a fixed delay it shows the multiplier badge and counts the footer win up from the base win
 * to the multiplied win. It then hides the badge and unloads the video. `Initialize` must run
 * before `StartAnimation`, because it looks up the badge and text nodes.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot80
{
    class Slot80MonkeyMultipliersAnimation : Slot80AnimationBase
    {
        private const string FeatureScenePath = "slot/features/multiplier.object";
        private const string FeatureVideoId = "gorila_multiplier_video";
        private const int IncrementingDigitActionDuration = 500;
        private const int ShowMultiplierDelay = 4250;
        private readonly Slot80Footer _footer;
        private ControlNode _multiplier;
        private BitmapTextNode _multiplierText;

        public Slot80MonkeyMultipliersAnimation(LoadContext context, SpinStopFooter footer) : base(context)
        {
            _footer = (Slot80Footer)footer;
        }

        public override void Initialize(Shared.Slot.EnvironmentComponents.MachineEnvironment machineEnvironment)
        {
            base.Initialize(machineEnvironment);
            _multiplier = GameScene.FindById<ControlNode>("multiplier");
            // The maximum draw order keeps the badge above the rest of the game scene.
            _multiplier.DrawOrder = int.MaxValue;
            _multiplierText = GameScene.FindById<BitmapTextNode>("multiplier_txt");
            var renderStates = _multiplier.Children[0] as RenderStatesNode;
            renderStates.RenderStates.BlendState = _multiplier.RenderSupport.BlendStatesManager.AlphaBlend;
            _multiplier.DrawOrder = int.MaxValue;
        }

        public Task StartAnimation(SpinResponse response)
        {
            SetMultiplierText(response);
            CorrectMultiplierPosition();
            // The spin button hold, the video and the badge sequence run in parallel. The returned
            // task finishes when the longest of them ends.
            return StartActionAsync(new ParallelInterval(
                GetHoldSpinButtonAction(),
                ShowVideoActions(FeatureScenePath, FeatureVideoId),
                new SequenceInterval(
                    new EmptyIntervalAction(ShowMultiplierDelay),
                    new Monosyne.Actions.FuncIntervalAction(() => _multiplier.PostStateMachineEvent("show")),
                    new EmptyIntervalAction(_multiplier.StateMachine
                        .FindStateById("show").EnterAction.DurationInMilliseconds),
                    GetTotalWinAnimation(response.WinAmount, response.RandomEventMultiplier),
                    new Monosyne.Actions.FuncIntervalAction(() => _multiplier.PostStateMachineEvent("default")),
                    new Monosyne.Actions.FuncIntervalAction(UnLoadVideoScene)
                )));
        }

        /// <summary>
        /// Interpolates over 500 ms from the win before the multiplier to the full win, pushing
        /// each value to the footer. For example, a win of 300 with multiplier 3 counts from 100 to
        /// 300. The caller guarantees a multiplier above 1, so the division is by a nonzero value.
        /// </summary>
        private AbstractIntervalAction GetTotalWinAnimation(long winAmount, long randomEventMultiplier)
        {
            var lineWinIncrement = new InterpolateIntervalAction<long>().WithParameters(IncrementingDigitActionDuration,
                winAmount / randomEventMultiplier, winAmount, (x1, x2, amount) =>
                {
                    return MathHelper.LinearInterpolation(x1, x2, amount);
                });
            lineWinIncrement.ValueChange += v => { _footer.SetWin(v, 0); };
            return lineWinIncrement;
        }

        private void SetMultiplierText(SpinResponse response)
        {
            _multiplierText.TextRenderer.Text = $"x{response.RandomEventMultiplier}";
        }

        /// <summary>
        /// Places the badge at the world position of the footer's total-win field, shifted right by
        /// 70% of that field's width. For a width of 200, that is 140 units.
        /// </summary>
        private void CorrectMultiplierPosition()
        {
            _multiplier.TransformModel.Position = _footer.TotalWin.TransformModel.WorldTransform.Position
                                           + new Monosyne.Vector2D(_footer.TotalWin.BoundingRect.Width * 0.7f, 0);
        }
    }
}
