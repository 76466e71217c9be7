/*
 * Wraps one stamp card scene object: it drives the card's state machine with default, show, anim
 * and hide events and shows a coin amount. The awaitable show, anim and hide methods share one
 * completion source. Each call swaps the card node's event filters for a single "animReady"
 * listener, sends the state event, and completes when that event arrives. Values can also be
 * counted up over 900 ms by an animator that is disposed with the control. InitializeComponents
 * has to run before any other member, because every node field is set there.
 */
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.StampCard
{
    [NotUniquePerMoment(7)]
    [DynamicSceneResource("StampCard/StampCardScreen/stampCard{Empty}.object")]
    public class StampCardUiControl : LayoutElementUiControl
    {
        private const int ValueTime = 900;

        private readonly Animator _animator;
        /// <summary>
        /// Each WaitForEndOfAnim call replaces this source, so a task from an earlier call that is
        /// still pending is never completed by a later animReady.
        /// </summary>
        private TaskCompletionSource<Unit> _onAnimReadyTask;

        protected ControlNode _stampCard;

        protected ContainerNode _card;
        protected RenderStatesNode _coins;
        protected RenderStatesNode _placeholder;
        protected ContainerNode _coinscoins;
        protected ContainerNode _placeholderplaceholder;
        protected MultilineBitmapTextNode _txt;

        public StampCardUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
            _animator = new Animator(FramePulse);
        }

        public ContainerNode Holder => _placeholderplaceholder;

        public ContainerNode Coins => _coinscoins;

        public void Show()
        {
            StampCard_Show();
        }

        public void Anim()
        {
            StampCard_Anim();
        }

        public Task AnimAsync()
        {
            return WaitForEndOfAnim(StampCard_Anim);
        }

        public Task ShowAsync()
        {
            return WaitForEndOfAnim(StampCard_Show);
        }

        public Task HideAsync()
        {
            return WaitForEndOfAnim(StampCard_Hide);
        }

        private Task WaitForEndOfAnim(System.Action anim)
        {
            _onAnimReadyTask = new TaskCompletionSource<Unit>();

            // Clearing first keeps exactly one animReady filter on the card, so repeated calls
            // don't stack handlers; any other filters on the card are dropped too.
            _card.EventFilters.Clear();
            _card.EventFilters.Add(new EventFilterByEventName("animReady", OnAnimReady));

            // The filter is added before the event is sent, so it is already listening when the
            // animation starts.
            anim();

            return _onAnimReadyTask.Task;
        }

        private void OnAnimReady()
        {
            // TrySetResult ignores any further animReady events for the same wait, so they don't
            // throw.
            _onAnimReadyTask.TrySetResult(Unit.Nothing);
        }

        public void SetValue(long value) => _txt.TextRenderer.Text = value.ToShortNotation("0.#");

        /// <summary>
        /// The animator calls SetValue with each value it interpolates between startValue and
        /// endValue over ValueTime milliseconds, and the task ends when that run finishes.
        /// </summary>
        public Task SetValueAsync(long startValue, long endValue) =>
            _animator.LinearInterpolationAsync(ValueTime, startValue, endValue, SetValue);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _animator.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// These names match the event strings that the StampCard_ methods send as literals.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Anim = "anim";
            public const string Hide = "hide";
        }

        /// <summary>
        /// sends default event to the stampCard node
        /// </summary>
        public void StampCard_Default()
        {
            _stampCard.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// sends show event to the stampCard node
        /// </summary>
        public void StampCard_Show()
        {
            _stampCard.StateMachine.SendEvent("show");
        }

        /// <summary>
        /// sends anim event to the stampCard node
        /// </summary>
        public void StampCard_Anim()
        {
            _stampCard.StateMachine.SendEvent("anim");
        }

        /// <summary>
        /// sends hide event to the stampCard node
        /// </summary>
        public void StampCard_Hide()
        {
            _stampCard.StateMachine.SendEvent("hide");
        }

        /// <inheritdoc />
        protected override void InitializeComponents()
        {
            // init component reference
            _stampCard = _sceneObject.FindById<ControlNode>("stampCard");
            // Each node is searched under the parent found just before it, so the order of these
            // lookups matters. The ids "coins" and "placeholder" appear at two levels, which is
            // why the inner nodes are fetched from the outer RenderStatesNodes.
            _card = _stampCard.FindById<ContainerNode>("card");
            _coins = _card.FindById<RenderStatesNode>("coins");
            _placeholder = _card.FindById<RenderStatesNode>("placeholder");
            _coinscoins = _coins.FindById<ContainerNode>("coins");
            _placeholderplaceholder = _placeholder.FindById<ContainerNode>("placeholder");
            _txt = _coinscoins.FindById<MultilineBitmapTextNode>("txt");

            base.InitializeComponents();
        }
    }
}
