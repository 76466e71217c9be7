/*
 * Plays the cupid nudge animation. On the first nudge it loads the cupid control into a scene
 * holder and the arrow control into the cupid, then reuses both. Each nudge hides the idle toad
 * and places the arrow at the fly holder for the reel. It then runs the cupid's state animation in
 * parallel with a delayed sequence that fires the arrow to its up or down target, flashes it and
 * returns everything to default. Scene nodes are looked up lazily on first use, so the slot scene
 * must be available by the first nudge.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot205.Nudging.Animation;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Core.Utils;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot285.Nudging.Animation
{
    internal class Slot285NudgingAnimationController : INudgingAnimationController
    {
        private const string HolderId = "anim_toad_holder";
        private const string IdleAnimationId = "toad";
        /// <summary>
        /// Delay in milliseconds, counted on the slot scene's frame pulse. The cupid state
        /// animation, which starts at the same time, runs this long before the arrow moves.
        /// </summary>
        private const int WaitForCupidFire = 700;

        private readonly Lazy<ContainerNode> _animationHolder;
        private readonly Lazy<ControlNode> _idleAnimation;
        private readonly Slot285AnimationConfig _animationConfig;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly SlotUiControlFactory _uiFactory;

        private Slot285ArrowAnimationControl _arrowAnimation;
        private Slot285CupidAnimationControl _cupidAnimation;

        public Slot285NudgingAnimationController(Slot285AnimationConfig animationConfig, ISlotSceneProvider sceneProvider, SlotUiControlFactory uiFactory)
        {
            _animationConfig = animationConfig;
            _sceneProvider = sceneProvider;
            _uiFactory = uiFactory;
            _idleAnimation = new Lazy<ControlNode>(() => sceneProvider.SlotScene.FindById<ControlNode>(IdleAnimationId));
            _animationHolder = new Lazy<ContainerNode>(() => sceneProvider.SlotScene.FindById<ContainerNode>(HolderId));
        }

        #region INudgingAnimationController

        public async Task StartNudgeAnimationAsync(int reel, int direction, CancellationToken token)
        {
            if (_cupidAnimation == null)
            {
                _cupidAnimation = await LoadAsync<Slot285CupidAnimationControl>(_animationHolder.Value, token);
            }

            if (_arrowAnimation == null)
            {
                // The arrow is added as a child of the cupid control, so it can only be loaded
                // after the cupid exists.
                _arrowAnimation = await LoadAsync<Slot285ArrowAnimationControl>(_cupidAnimation, token);
            }

            // Resets the cupid's state machine on every nudge, before any state animation starts.
            _cupidAnimation.RestartStateMachine();
            _idleAnimation.Value.PostStateMachineEvent("hide");
            await FlyArrowToIconAsync(reel, direction == -1, token); //true - means up arrow
        }

        #endregion

        private async Task AnimateCupidAsync(int position, bool isUp, CancellationToken token)
        {
            await GameTimer.Wait(WaitForCupidFire, _sceneProvider.SlotScene.GetFramePulse(), token);

            // The arrow state uses the mapped animation id, but the move target uses the raw
            // position. With position 3 the arrow plays "show_3" and flies to "arrow_3_up" or
            // "arrow_3_down".
            await _arrowAnimation.ChangeArrowStateAsync(_animationConfig.GetAnimationId(position), token);
            await _cupidAnimation.MoveToDestinationAsync(_arrowAnimation, position, isUp, token);
            await _arrowAnimation.FlashArrowAsync(token);
            _idleAnimation.Value.PostStateMachineEvent("default");
            // Arrow hide and cupid reset run together, and the nudge completes only when both
            // finish.
            await Task.WhenAll(_arrowAnimation.HideArrowAsync(token), _cupidAnimation.SetDefaultAsync(token));
        }

        private Task FlyArrowToIconAsync(int position, bool isUp, CancellationToken token)
        {
            // The fly holder is chosen by mapped animation id, so positions 0, 1 and 2 all start
            // from "arrow_0_fly_from".
            var transformModel = _cupidAnimation.GetFlyHolder(_animationConfig.GetAnimationId(position)).TransformModel;
            _arrowAnimation.SetPosition(transformModel.PositionX, transformModel.PositionY);
            return Task.WhenAll(
                _cupidAnimation.ChangeCupidStateAsync(_animationConfig.GetAnimationId(position), token),
                AnimateCupidAsync(position, isUp, token));
        }

        /// <summary>
        /// Assignment to the cached field happens only after this returns. An exception or
        /// cancellation here leaves the field null, so the next nudge tries the load again.
        /// </summary>
        private async Task<T> LoadAsync<T>(ContainerNode holder, CancellationToken token) where T : UiControl
        {
            var control =
                await _uiFactory.CreateAndInitializeAsync<T>(token).WithCancellation(token);
            control.ThrowCanceledIfNull();
            holder.AddChild(control);
            return control;
        }
    }
}
