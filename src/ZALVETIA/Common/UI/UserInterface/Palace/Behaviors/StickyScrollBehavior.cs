/*
 * Turns drag movement into fixed-length snapping scrolls. SetParams picks which axis can scroll,
 * and Down records the touch position. Each Move waits on a shared lock, then runs a 300 ms
 * interpolation from the given position by one configured step in the drag's direction. An
 * ActionActivator on the frame pulse drives the animation and pushes negated positions to
 * OnChangePosition. When it ends, it calls OnScrollFinished and completes the task that held the
 * lock.
 */
using System;
using System.Threading.Tasks;
using Core;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.ScratchMC;
using Slots.Common.TaskHelpers;

namespace ZALVETIA.Common.UI.UserInterface.Palace.Behaviors
{
    public class StickyScrollBehavior : ScrollBehavior
    {
        /// <summary>
        /// Can be injected so that several behaviors serialize their snaps; a null argument gets a
        /// private instance.
        /// </summary>
        private readonly LockWithCancellation _stickyScrollLock;
        private const int StickyScrollDuration = 300;

        private Vector2D _currentPosition;

        private readonly IFramePulse _framePulse;

        private bool _hScrolled;
        private bool _vScrolled;

        private int _horizontalOffset;
        private int _verticalOffset;

        /// <summary>
        /// With these defaults the horizontal target stays unbounded until WithHorizontalBounds is
        /// called. The bounds are compared against the negated x value.
        /// </summary>
        private int _horizontalMinBounds = int.MinValue;
        private int _horizontalMaxBounds = int.MaxValue;

        private ActionActivator _actionActivator;

        public StickyScrollBehavior WithStickyHorizontalLength(int horizontalOffset)
        {
            _horizontalOffset = horizontalOffset;
            return this;
        }

        public StickyScrollBehavior WithStickyVerticalLength(int verticalOffset)
        {
            _verticalOffset = verticalOffset;
            return this;
        }

        public StickyScrollBehavior WithHorizontalBounds(int min, int max)
        {
            _horizontalMinBounds = min;
            _horizontalMaxBounds = max;

            return this;
        }

        public StickyScrollBehavior(IFramePulse pulse, LockWithCancellation stickyScrollLock)
        {
            _framePulse = pulse;
            _stickyScrollLock = stickyScrollLock ?? new LockWithCancellation();
        }

        public override void Cancel()
        {
            _actionActivator?.End();
        }

        public override void Down(Vector2D position)
        {
            _currentPosition = position;
        }

        /// <summary>
        /// The method is async void because it overrides a synchronous callback. The lock is held
        /// until StartAsync's task completes, which happens when the animation ends. A cancelled
        /// lock wait is swallowed, so the exception does not escape the async void method.
        /// </summary>
        public override async void Move(Vector2D position, float dx, float dy, float dt)
        {
            try
            {
                using (await _stickyScrollLock.ExecuteWithCancellationAsync(ExecuteLockType.Last))
                {
                    await StartAsync(position, dx, dy);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Replaces _actionActivator on every call, so Cancel ends only the most recent animation.
        /// The returned task completes when that activator raises Ended.
        /// </summary>
        private Task StartAsync(Vector2D position, float dx, float dy)
        {
            var tcs = new TaskCompletionSource();
            _actionActivator = new ActionActivator(_framePulse)
            {
                Action = new SequenceInterval(ScrollingAnimationAction(position, dx, dy))
            };

            _actionActivator.Start();
            _actionActivator.Ended += ScrollFinishAction;
            _actionActivator.Ended += () =>
            {
                tcs.TrySetResult();
            };

            return tcs.Task;
        }

        private void ScrollFinishAction()
        {
            _actionActivator.Ended -= ScrollFinishAction;
            base.OnScrollFinished();
        }

        /// <summary>
        /// Horizontal wins when both axes can scroll; with neither, a zero-length empty action is
        /// returned. Math.Sign makes the step length independent of drag speed: with dx = -7 and an
        /// offset of 100, the target is position.X - 100, and dx = 0 gives no movement.
        /// </summary>
        private AbstractIntervalAction ScrollingAnimationAction(Vector2D position, float dx, float dy)
        {
            if (_hScrolled)
            {
                var intervalAction = new InterpolateIntervalAction<float>()
                    .WithParameters(
                    StickyScrollDuration,
                    position.X,
                        GetHorizontalValueFromRange(position.X + Math.Sign(dx) * _horizontalOffset),
                    MathHelper.LinearInterpolation);

                intervalAction.ValueChange += (v) =>
                {
                    // Horizontal values are truncated to int; vertical values in the next branch
                    // are not.
                    _currentPosition.X = (int)v;
                    base.OnChangePosition(new Vector2D(-_currentPosition.X, -_currentPosition.Y));
                };
                return intervalAction;
            }

            if (_vScrolled)
            {
                // The vertical target is not passed through any range check.
                var intervalAction = new InterpolateIntervalAction<float>()
                    .WithParameters(
                    StickyScrollDuration,
                    position.Y,
                    position.Y + Math.Sign(dy) * _verticalOffset,
                    MathHelper.LinearInterpolation);

                intervalAction.ValueChange += (v) =>
                {
                    _currentPosition.Y = v;
                    base.OnChangePosition(new Vector2D(-_currentPosition.X, -_currentPosition.Y));
                };
                return intervalAction;
            }

            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Example with bounds 0..250. For x = 50, -x is -50, below the minimum, so it returns 0.
        /// For x = -300, -x is 300, above the maximum, so it keeps the current X and the snap does
        /// not advance. For x = -120, the value is returned unchanged.
        /// </summary>
        private float GetHorizontalValueFromRange(float x)
        {
            if (IsOutOfBottomBound(x))
            {
                return -_horizontalMinBounds;
            }

            if (IsOutOfTopBound(x))
            {
                return _currentPosition.X;
            }

            return x;
        }

        private bool IsOutOfBottomBound(float x) => -x < _horizontalMinBounds;

        private bool IsOutOfTopBound(float x) => -x > _horizontalMaxBounds;

        /// <summary>
        /// Snapping starts from Move only, so releasing the touch adds nothing.
        /// </summary>
        public override void Up(Vector2D position, float dx, float dy, float dt)
        {
            //Empty
        }

        /// <summary>
        /// An axis counts as scrollable only when the content is strictly larger than the viewport.
        /// </summary>
        public override void SetParams(in Size scrollSize, in Size contentSize)
        {
            _hScrolled = contentSize.Width > scrollSize.Width;
            _vScrolled = contentSize.Height > scrollSize.Height;
        }
    }
}
