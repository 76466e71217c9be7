/*
 * Drives a chest-coin display: it shows or hides one animated node through its state machine and
 * writes a shortened coin count into a text node inside that node. The async show and hide calls
 * act only from the matching static state and otherwise finish at once, so repeated or overlapping
 * calls don't restart the animation. InitializeComponents must resolve the animated node before
 * the text node, because the text is looked up inside it.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.Chest
{
    [DynamicSceneResource("{FortunesOdyssey}/StarConverter/prizeChestCoin.object")]
    public class StarConverterCurrentChestCoinsUiControl : UiControl
    {
        public StarConverterCurrentChestCoinsUiControl(AbstractNode rootNode) : base(rootNode)
        { }

        /// <summary>
        /// Posts Show only when the node rests in StaticHide. During a running show or hide, or
        /// when the node is already shown, it returns a finished task, so the caller's await ends
        /// immediately.
        /// </summary>
        public Task AnimShowAsync(CancellationToken token)
        {
            if (_animShowPrize.IsInState(States.StaticHide))
            {
                return _animShowPrize.PostStateMachineEventAsync(States.Show, token);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Mirror of AnimShowAsync: Hide is posted only from StaticShow, and any other state yields
        /// a completed task.
        /// </summary>
        public Task AnimHideAsync(CancellationToken token)
        {
            if (_animShowPrize.IsInState(States.StaticShow))
            {
                return _animShowPrize.PostStateMachineEventAsync(States.Hide, token);
            }

            return Task.CompletedTask;
        }

        public void SetCurrentCoinsAmount(long coinsAmount)
        {
            // The amount goes through the ToShortenedStringEx extension rather than being written
            // in full.
            _prizeCoinsChest.TextRenderer.Text = coinsAmount.ToShortenedStringEx();
        }

        #region UI states

        public static class States
        {
            public const string Show = "show";
            public const string StaticShow = "staticShow";
            public const string Hide = "hide";
            public const string StaticHide = "staticHide";
        }

        /// <summary>
        /// These helpers send the event directly and return at once. They don't wait for the
        /// transition as the async methods do, and they don't check the current state.
        /// </summary>
        public void AnimShowPrize_Show()
        {
            _animShowPrize.StateMachine.SendEvent(States.Show);
        }

        public void AnimShowPrize_StaticShow()
        {
            _animShowPrize.StateMachine.SendEvent(States.StaticShow);
        }

        public void AnimShowPrize_Hide()
        {
            _animShowPrize.StateMachine.SendEvent(States.Hide);
        }

        public void AnimShowPrize_StaticHide()
        {
            _animShowPrize.StateMachine.SendEvent(States.StaticHide);
        }

        #endregion UI states

        #region UI components

        protected ControlNode _animShowPrize;

        protected BitmapTextNode _prizeCoinsChest;

        protected override void InitializeComponents()
        {

            _animShowPrize = _sceneObject.FindById<ControlNode>("animShowPrize");


             _prizeCoinsChest = _animShowPrize.FindById<BitmapTextNode>("prizeCoinsChest");




            base.InitializeComponents();
        }

        #endregion UI components
    }
}
