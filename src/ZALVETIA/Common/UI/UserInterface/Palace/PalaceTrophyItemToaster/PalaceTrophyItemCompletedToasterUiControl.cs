/*
 * Controls a toaster that shows a trophy item image and a leaves amount, moving in and out through
 * the specialItemToaster state machine. ShowToasterAsync and HideToasterAsync skip the event when
 * the node is already in the target state; otherwise they return the posted transition's task. The
 * SpecialItemToaster_ methods send the same events without waiting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace.PalaceTrophyItemToaster
{
    [SceneResource("Palace/BoardSpecialItemToaster/toasterPopups.object", SceneAspect.Palace)]
    public class PalaceTrophyItemCompletedToasterUiControl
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
        }

        #endregion

        protected ControlNode _specialItemToaster;
        protected RenderStatesNode _specialItemHolder;
        protected RenderStatesNode _leavesDigits;
        protected BitmapTextNode _leavesAmount;

        public PalaceTrophyItemCompletedToasterUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Returning Task.CompletedTask when the toaster is already shown stops repeated calls from
        /// re-posting the show event. The caller's token goes with the posted event.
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
        /// Hide mirrors show: an already-hidden toaster gives a completed task, so callers can
        /// await it unconditionally.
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
        /// CalculateBounds runs first so that BoundingRect reflects the sprite. The offset is minus
        /// half the width and minus the full height; for example, 80 by 120 gives (-40, -120). If
        /// the bounds start at zero, this puts the sprite's horizontal middle and bottom edge at
        /// the holder's origin. Each call adds another child to the holder.
        /// </summary>
        public void SetTrophyItemImage(SpriteNode trophyItemImage)
        {
            trophyItemImage.CalculateBounds();
            trophyItemImage.TransformModel.Position =
                new Vector2D(-trophyItemImage.BoundingRect.Width / 2, -trophyItemImage.BoundingRect.Height);
            _specialItemHolder.AddChild(trophyItemImage);
        }

        public void SetLeavesAmount(long leavesAmount)
        {
            // Written with the number's plain ToString, so no grouping separators are added.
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

        #endregion


        /// <summary>
        /// The amount label is searched under leavesDigits, not directly under the toaster.
        /// </summary>
        protected override void InitializeComponents()
        {
            _specialItemToaster = _sceneObject.FindById<ControlNode>("specialItemToaster");
            _specialItemHolder = _specialItemToaster.FindById<RenderStatesNode>("specialItemHolder");
            _leavesDigits = _specialItemToaster.FindById<RenderStatesNode>("leavesDigits");
            _leavesAmount = _leavesDigits.FindById<BitmapTextNode>("leavesAmount");

            base.InitializeComponents();
        }
    }

}
