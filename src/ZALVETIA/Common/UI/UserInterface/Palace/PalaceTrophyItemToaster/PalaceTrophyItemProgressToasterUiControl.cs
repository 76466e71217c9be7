/*
 * Controls a trophy item toaster that adds a close button to the toaster behavior. It shows an
 * item image and a leaves amount, moves between show and hide through the specialItemToaster state
 * machine, and re-raises the close button's click as OnCloseClicked. The async show and hide skip
 * the event if the node is already in that state. The synchronous helpers send events without
 * waiting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace.PalaceTrophyItemToaster
{
    [SceneResource("Palace/BoardSpecialItemToaster/toasterBoardGames.object", SceneAspect.Palace)]
    public class PalaceTrophyItemProgressToasterUiControl
        : UiControl, IPalaceTrophyItemToasterUiControl
    {
        #region Events

        public event Action OnCloseClicked;

        #endregion

        #region Nested members

        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Up = "up";
        }

        #endregion

        protected ControlNode _specialItemToaster;
        protected RenderStatesNode _specialItemHolder;
        protected RenderStatesNode _leavesDigits;
        protected ButtonNode _closeBtn;
        protected BitmapTextNode _leavesAmount;

        public PalaceTrophyItemProgressToasterUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Needs _closeBtn to be assigned by InitializeComponents first. A click with no
        /// subscribers does nothing.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _closeBtn.Clicked += () => { OnCloseClicked?.Invoke(); };
        }

        /// <summary>
        /// If the toaster is already in show, no event is posted and a completed task is returned;
        /// otherwise the task tracks the transition posted with the caller's token.
        /// </summary>
        public Task ShowToasterAsync(CancellationToken token)
        {
            if (!_specialItemToaster.IsInState(States.Show))
            {
                return _specialItemToaster.PostStateMachineEventAsync(States.Show, token);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// An already-hidden toaster returns a completed task, so callers can await hide
        /// unconditionally.
        /// </summary>
        public Task HideToasterAsync(CancellationToken token)
        {
            if (!_specialItemToaster.IsInState(States.Hide))
            {
                return _specialItemToaster.PostStateMachineEventAsync(States.Hide, token);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Bounds are recalculated before use. A 50 by 30 sprite gets position (-25, -30): minus
        /// half its width and minus its full height. Each call adds a further child instead of
        /// replacing the previous image.
        /// </summary>
        public void SetTrophyItemImage(SpriteNode trophyItemImage)
        {
            trophyItemImage.CalculateBounds();
            trophyItemImage.TransformModel.Position =
                new Vector2D(-trophyItemImage.BoundingRect.Width / 2, -trophyItemImage.BoundingRect.Height);
            _specialItemHolder.AddChild(trophyItemImage);
        }

        /// <summary>
        /// The amount is rendered with plain ToString, so no grouping separators or currency
        /// formatting are applied.
        /// </summary>
        public void SetLeavesAmount(long leavesAmount)
        {
            _leavesAmount.TextLineRenderer.Text = leavesAmount.ToString();
        }

        #region Controll States

        public void SpecialItemToaster_Default()
        {
            _specialItemToaster.StateMachine.SendEvent("default");
        }

        public void SpecialItemToaster_Show()
        {
            _specialItemToaster.StateMachine.SendEvent("show");
        }

        public void SpecialItemToaster_Hide()
        {
            _specialItemToaster.StateMachine.SendEvent("hide");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        #endregion


        /// <summary>
        /// The close button id is the capitalized "CloseBtn", unlike the other ids, and lookups
        /// must match the scene object exactly. The amount label is found under leavesDigits rather
        /// than directly under the toaster.
        /// </summary>
        protected override void InitializeComponents()
        {
            _specialItemToaster = _sceneObject.FindById<ControlNode>("specialItemToaster");
            _specialItemHolder = _specialItemToaster.FindById<RenderStatesNode>("specialItemHolder");
            _leavesDigits = _specialItemToaster.FindById<RenderStatesNode>("leavesDigits");
            _closeBtn = _specialItemToaster.FindById<ButtonNode>("CloseBtn");
            _leavesAmount = _leavesDigits.FindById<BitmapTextNode>("leavesAmount");

            base.InitializeComponents();
        }
    }

}
