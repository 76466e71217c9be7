using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events.Filters;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.StampCard
{
    /// <summary>
    /// Popup that drives the stamp card board. Animation completions arrive as "animReady" scene
    /// events and are turned into task results.
    /// </summary>
    [SceneResource("StampCard/StampCardScreen/stampCardScreen.object")]
    public class StampCardScreen : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Duration in milliseconds of the coin count-up interpolation.
        /// </summary>
        private const int ValueTime = 900;
        /// <summary>
        /// Scene event name raised when a state animation finishes. Used both for the content node
        /// and for per-animation waits.
        /// </summary>
        private const string EventName = "animReady";

        private readonly Animator _animator;
        private ActionActivator _actionActivator;

        protected ControlNode _boardContent;
        protected ControlNode _soundContent;
        protected ContainerNode _content;
        protected ContainerNode _sound;
        protected SpriteNode _woot_2_not_used;
        protected SpriteNode _woot_1_not_used;
        protected ControlNode _txtAnim;
        protected ControlNode _promotionMultiplier;
        protected RenderStatesNode _stampCardsHolder;
        protected ControlNode _fireBall;
        protected ContainerNode _amount;
        protected ContainerNode _promotionMultiplierTxt;
        protected LinearLayoutGroupNode _container;
        protected ContainerNode _particlesState;
        protected LinearLayoutGroupNode _placeholder;
        protected MultilineBitmapTextNode _amounttxt;
        protected BitmapTextNode _promotionMultiplierTxttxt;

        public StampCardScreen(ContainerNode node) : base(node)
        {
            // Animator ticks on FramePulse, so interpolations advance only while frames are
            // pulsed.
            _animator = new Animator(FramePulse);
        }

        public LinearLayoutGroupNode CardHolder => _placeholder;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Clear before adding so a repeated initialize leaves exactly one animReady handler on
            // the content node.
            _content.EventFilters.Clear();
            // call AnimReady when animation ready event occur
            _content.EventFilters.Add(new EventFilterByEventName(EventName, OnAnimReady));
        }

        private void OnAnimReady() => AnimReady?.Invoke();

        public event Action AnimReady;

        public Task WaitAsync() => _boardContent.PostStateMachineEventAsync("wait");

        public void Shake() => BoardContent_Shake();

        public Task HideAsync() => _boardContent.PostStateMachineEventAsync("hide");

        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.FIT_BY_WIDTH;

        /// <summary>
        /// Replaced on every SetAnimByEvent call, so only the most recent animation wait can be
        /// completed.
        /// </summary>
        private TaskCompletionSource _animTcs = new TaskCompletionSource();

        /// <summary>
        /// Formats with comma grouping. For example, 1234567 is shown as 1,234,567.
        /// </summary>
        private void SetValue(long value) => _amounttxt.TextRenderer.Text = value.ToCommaSeparatedString();

        public async Task SetValueAsync(long startValue, long endValue)
        {
            // Show the start value before the text turns on, so no stale number flashes.
            SetValue(startValue);

            // turn on value text
            await _txtAnim.PostStateMachineEventAsync(States.TurnTxt);

            // interpolate
            await _animator.LinearInterpolationAsync(
                ValueTime,
                startValue,
                endValue,
                SetValue);

            // turn off value text + animate board
            await SetAnimByEvent(TxtAnim_AnimTxt, _txtAnim.EventFilters);
        }

        /// <summary>
        /// TrySetResult ignores repeated animReady events for the same wait, and ignores events
        /// after a cancel.
        /// </summary>
        private void OnAnimByEventEnd()
        {
            _animTcs.TrySetResult();
        }

        /// <summary>
        /// Recreated per fly call. Dispose cancels whichever instance is current.
        /// </summary>
        private TaskCompletionSource _flyTcs = new TaskCompletionSource();

        public async Task ShowFireBallFlyAsync(ContainerNode flyTarget)
        {
            // A fresh source per call keeps a finished earlier fly from completing this wait at
            // once.
            _flyTcs = new TaskCompletionSource();

            // Action
            _actionActivator = new ActionActivator(FramePulse);
            // The handler is attached to a new activator each call. Earlier activators are not
            // stopped here.
            _actionActivator.Ended += FlyFinished;
            // The action is built before the start animation plays, so the target position is read
            // then.
            _actionActivator.Action = CreateMovement(flyTarget);

            // Anim
            await SetAnimByEvent(FireBall_AnimStart, _fireBall.EventFilters);

            // Fly
            _actionActivator.Start();
            // Completes when the activator ends, through FlyFinished, or is cancelled on dispose.
            await _flyTcs.Task;
        }

        /// <summary>
        /// Runs an animation and completes when the node raises animReady. The node's existing
        /// event filters are cleared, so other filters on it are dropped.
        /// </summary>
        private Task SetAnimByEvent(Action anim, List<AbstractEventFilter> eventFilters)
        {
            // Only one wait can be outstanding. An unfinished earlier task is abandoned, not
            // completed.
            _animTcs = new TaskCompletionSource();
            eventFilters.Clear();
            eventFilters.Add(new EventFilterByEventName(EventName, OnAnimByEventEnd));
            // The filter is installed before the animation starts, so an animReady raised
            // synchronously is not missed.
            anim();
            return _animTcs.Task;
        }

        private SequenceInterval CreateMovement(ContainerNode flyTarget)
        {
            // Fly duration in milliseconds.
            var moveTime = 500;
            var pathActions = new AbstractIntervalAction[]
            {
                new ParallelInterval(new List<AbstractIntervalAction>
                {
                    new MoveToObjectV3(_fireBall, flyTarget)
                    {
                        DurationInMilliseconds = moveTime
                    }.WithInterpolateFunction(Vector2D.LinearInterpolation)
                })
            };
            // Single-step parallel and sequence wrappers. Further path steps can be added to
            // pathActions without changing the activator setup.
            var path = new SequenceInterval(pathActions);
            return new SequenceInterval(new List<AbstractIntervalAction> {path});
        }

        private void FlyFinished()
        {
            // Unblock the awaiting caller first, then play the fireball finish state.
            _flyTcs.TrySetResult();
            FireBall_AnimFinish();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _animator?.Dispose();
                // Stop the fly so FlyFinished does not fire on a disposed screen.
                _actionActivator?.Stop();
                // Cancelling lets awaiters of an unfinished fly or animation observe cancellation
                // instead of waiting forever.
                _flyTcs.TrySetCanceled();
                _animTcs.TrySetCanceled();
            }

            base.Dispose(disposing);
        }

        public void SetMultiplier(double promoMultiplier)
        {
            // Show the text state before writing the value.
            PromotionMultiplier_ShowTxt();
            // Invariant culture keeps "." as the decimal separator on every locale. For example,
            // 1.5 is shown as "1.5".
            _promotionMultiplierTxttxt.TextRenderer.Text = promoMultiplier.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// sends show event to the boardContent node, which leads to displaying of the vertical tickets
        /// </summary>
        public void BoardContent_Show()
        {
            _boardContent.StateMachine.SendEvent("show");
        }

        /// <summary>
        /// sends shake event to the boardContent node, which leads to playing of the shake animation and display of the vertical tickets
        /// </summary>
        public void BoardContent_Shake()
        {
            _boardContent.StateMachine.SendEvent("shake");
        }

        /// <summary>
        /// sends wait event to the boardContent node
        /// </summary>
        public void BoardContent_Wait()
        {
            _boardContent.StateMachine.SendEvent("wait");
        }

        /// <summary>
        /// sends hide event to the boardContent node, which leads to hiding of the vertical tickets
        /// </summary>
        public void BoardContent_Hide()
        {
            _boardContent.StateMachine.SendEvent("hide");
        }

        /// <summary>
        /// sends staticTxt event to the txtAnim node, which leads to showing of the txtStatic
        /// </summary>
        public void TxtAnim_StaticTxt()
        {
            _txtAnim.StateMachine.SendEvent("staticTxt");
        }

        /// <summary>
        /// sends turnTxt event to the txtAnim node, which leads to showing of the txtTurn
        /// </summary>
        public void TxtAnim_TurnTxt()
        {
            _txtAnim.StateMachine.SendEvent("turnTxt");
        }

        /// <summary>
        /// sends animTxt event to the txtAnim node, which leads to playing of the animation
        /// </summary>
        public void TxtAnim_AnimTxt()
        {
            _txtAnim.StateMachine.SendEvent("animTxt");
        }

        /// <summary>
        /// sends hideTxt event to the promotionMultiplier node, which leads to hiding of the multipliers text
        /// </summary>
        public void PromotionMultiplier_HideTxt()
        {
            _promotionMultiplier.StateMachine.SendEvent("hideTxt");
        }

        /// <summary>
        /// sends showTxt event to the promotionMultiplier node, which leads to showing of the multipliers text
        /// </summary>
        public void PromotionMultiplier_ShowTxt()
        {
            _promotionMultiplier.StateMachine.SendEvent("showTxt");
        }

        /// <summary>
        /// sends noAnim event to the fireBall node, which leads to disappearing of the fireBall
        /// </summary>
        public void FireBall_NoAnim()
        {
            _fireBall.StateMachine.SendEvent("noAnim");
        }

        /// <summary>
        /// sends animStart event to the fireBall node, which leads to playing of the animation
        /// </summary>
        public void FireBall_AnimStart()
        {
            _fireBall.StateMachine.SendEvent("animStart");
        }
        
        /// <summary>
        /// sends animFinish event to the fireBall node, which leads to disappearing of the fireBall
        /// </summary>
        public void FireBall_AnimFinish()
        {
            _fireBall.StateMachine.SendEvent("animFinish");
        }
        
        /// <summary>
        /// sends on event to the soundContent node, which leads to playing of the sound
        /// </summary>
        public void SoundContent_On()
        {
            _soundContent.StateMachine.SendEvent("on");
        }
        
        /// <summary>
        /// sends off event to the soundContent node, which leads to switching of the sound
        /// </summary>
        public void SoundContent_Off()
        {
            _soundContent.StateMachine.SendEvent("off");
        }

        /// <summary>
        /// Event names accepted by the node state machines. The sender methods use matching
        /// literals.
        /// </summary>
        public static class States
        {
            public const string Show = "show";
            public const string Shake = "shake";
            public const string Wait = "wait";
            public const string Hide = "hide";
            public const string StaticTxt = "staticTxt";
            public const string TurnTxt = "turnTxt";
            public const string AnimTxt = "animTxt";
            public const string HideTxt = "hideTxt";
            public const string ShowTxt = "showTxt";
            public const string NoAnim = "noAnim";
            public const string AnimStart = "animStart";
            public const string AnimFinish = "animFinish";
            public const string On = "on";
            public const string Off = "off";
        }

        /// <inheritdoc />
        protected override void InitializeComponents()
        {
            // init component reference
            _boardContent = _sceneObject.FindById<ControlNode>("boardContent");
            _soundContent = _sceneObject.FindById<ControlNode>("soundContent");
            // Lookups are chained, so each parent must be assigned before its child is searched.
            _content = _boardContent.FindById<ContainerNode>("content");
            _sound = _soundContent.FindById<ContainerNode>("sound");
            _woot_2_not_used = _content.FindById<SpriteNode>("woot_2_not_used");
            _woot_1_not_used = _content.FindById<SpriteNode>("woot_1_not_used");
            _txtAnim = _content.FindById<ControlNode>("txtAnim");
            _promotionMultiplier = _content.FindById<ControlNode>("promotionMultiplier");
            _stampCardsHolder = _content.FindById<RenderStatesNode>("stampCardsHolder");
            _fireBall = _content.FindById<ControlNode>("fireBall");
            _amount = _txtAnim.FindById<ContainerNode>("amount");
            _promotionMultiplierTxt = _promotionMultiplier.FindById<ContainerNode>("promotionMultiplierTxt");
            _container = _stampCardsHolder.FindById<LinearLayoutGroupNode>("container");
            _particlesState = _fireBall.FindById<ContainerNode>("particlesState");
            _placeholder = _container.FindById<LinearLayoutGroupNode>("placeholder");
            _amounttxt = _amount.FindById<MultilineBitmapTextNode>("txt");
            _promotionMultiplierTxttxt = _promotionMultiplierTxt.FindById<BitmapTextNode>("txt");

            // Base initialization runs after the references are set, in case it relies on them.
            base.InitializeComponents();
        }
    }
}
