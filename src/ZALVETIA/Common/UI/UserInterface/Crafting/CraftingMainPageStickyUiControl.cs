/*
 * Drives the sticky area of the crafting main page through the stickyStates state machine and
 * exposes the holder for special items and a countdown text. InitializeComponents resolves the
 * nodes, each inside one found before it, and the intro and outro methods start state transitions
 * without waiting for them.
 */
namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;

    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;

    [SceneResource(
        "Crafting/MainPage/stickyArea.object",
        SceneAspect.Landscape)]
    public class CraftingMainPageStickyUiControl : UiControl
    {
        protected ControlNode _stickyStates;
        protected ContainerNode _specialPlace;
        protected BoundsLayoutElementNode _special_board;
        protected LinearLayoutGroupNode _specialItemHolder;
        protected MultilineBitmapTextNode _timer;

        public LinearLayoutGroupNode SpecialItemPlaceholder => _specialItemHolder;

        public CraftingMainPageStickyUiControl(
            AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Writes the given string unchanged to the timer text; no formatting happens here.
        /// </summary>
        public void SetSpecialCountdown(string countDown)
        {
            _timer.TextRenderer.Text = countDown;
        }

        internal void SetStaticAnimation()
        {
            StickyStates_Static();
        }

        /// <summary>
        /// Chooses Intro when playAnimation is set, else IntroFade when isFadedEntrance is set,
        /// else Static; for example false and true gives IntroFade. The post's task is discarded,
        /// so Task.CompletedTask comes back at once, and the catch covers only an
        /// OperationCanceledException thrown while starting the post.
        /// </summary>
        internal Task PlayIntroAnimationAsync(bool playAnimation, bool isFadedEntrance, CancellationToken disposeToken)
        {
            try
            {
                var state
                    = playAnimation
                    ? States.Intro
                    : isFadedEntrance
                    ? States.IntroFade
                    : States.Static;
                _ = _stickyStates.PostStateMachineEventAsync(state, disposeToken);
            }
            catch (OperationCanceledException)
            {
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Posts Outro only when goToCraft is true; otherwise the sticky state is left as it is. As
        /// with the intro, the post is not awaited and a completed task is returned.
        /// </summary>
        internal Task PlayOutroAnimationAsync(bool goToCraft, CancellationToken disposeToken)
        {
            try
            {
                if (goToCraft)
                {
                    _ = _stickyStates.PostStateMachineEventAsync(States.Outro, disposeToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            return Task.CompletedTask;
        }

        public void StickyStates_Empty()
        {
            _stickyStates.StateMachine.SendEvent(States.Empty);
        }

        public void StickyStates_Intro()
        {
            _stickyStates.StateMachine.SendEvent(States.Intro);
        }

        public void StickyStates_Static()
        {
            _stickyStates.StateMachine.SendEvent(States.Static);
        }

        public void StickyStates_Outro()
        {
            _stickyStates.StateMachine.SendEvent(States.Outro);
        }

        public void StickyStates_IntroFade()
        {
            _stickyStates.StateMachine.SendEvent(States.IntroFade);
        }

        protected override void InitializeComponents()
        {
            // The timer and the item holder both sit in special_board, which is found through
            // specialPlace, so these lookups must keep this order.
            _stickyStates =
                _sceneObject.FindById<ControlNode>("stickyStates");

            _specialPlace =
                _stickyStates.FindById<ContainerNode>("specialPlace");

            _special_board =
                _specialPlace.FindById<BoundsLayoutElementNode>("special_board");

            _specialItemHolder =
                _special_board.FindById<LinearLayoutGroupNode>("specialItemHolder");

            _timer =
                _special_board.FindById<MultilineBitmapTextNode>("timer");

            base.InitializeComponents();
        }

        /// <summary>
        /// Event names for the stickyStates machine; within this class Empty is sent only by
        /// StickyStates_Empty.
        /// </summary>
        public static class States
        {
            public const string Empty = "empty";
            public const string Intro = "intro";
            public const string Static = "static";
            public const string Outro = "outro";
            public const string IntroFade = "introFade";
        }
    }
}
