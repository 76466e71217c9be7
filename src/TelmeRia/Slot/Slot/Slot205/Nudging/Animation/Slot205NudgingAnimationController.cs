/*
 * Plays the nudge animation for a reel. The idle toad node and its holder are found lazily in the
 * scene, and the main animation control is created and added to the holder the first time it is
 * needed. Each nudge restarts that control's state machine, hides the idle node, and moves up for
 * direction -1 or down for any other value. It then returns the idle node to its default state.
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot205.Nudging.Animation
{
    /// <summary>
    /// Agent that controls and contains animation.
    /// </summary>
    internal class Slot205NudgingAnimationController : INudgingAnimationController
    {
        private const string HolderId = "anim_toad_holder";
        private const string IdleAnimationId = "toad";

        private readonly Lazy<ContainerNode> _animationHolder;
        private readonly Lazy<ControlNode> _idleAnimation;
        private readonly Lazy<Slot205NudgingAnimationControl> _mainAnimation;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Slot205NudgingAnimationController(ISlotSceneProvider sceneProvider, SlotUiControlFactory uiFactory)
        {
            _idleAnimation = new Lazy<ControlNode>(() => sceneProvider.SlotScene.FindById<ControlNode>(IdleAnimationId));
            _animationHolder = new Lazy<ContainerNode>(() => sceneProvider.SlotScene.FindById<ContainerNode>(HolderId));
            // Lazy moves the scene lookups and the control creation to first use. The control is
            // added to the holder once and then reused for every nudge.
            _mainAnimation = new Lazy<Slot205NudgingAnimationControl>(() =>
            {
                var animation = uiFactory.CreateAndInitialize<Slot205NudgingAnimationControl>();
                _animationHolder.Value.AddChild(animation);
                return animation;
            });
        }

        /// <inheritdoc cref="INudgingAnimationController.StartNudgeAnimationAsync"/>
        public async Task StartNudgeAnimationAsync(int reel, int direction, CancellationToken token)
        {
            _mainAnimation.Value.RestartStateMachine();

            // Hide idle animation and animate nudging
            _idleAnimation.Value.PostStateMachineEvent("hide");
            if (direction == -1) // up
                await _mainAnimation.Value.MoveUpAsync(reel, token);
            else // down
                await _mainAnimation.Value.MoveDownAsync(reel, token);

            // If the awaited move throws, this line is skipped and the idle node stays hidden.
            _idleAnimation.Value.PostStateMachineEvent("default");
        }
    }
}
