using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Core.AnimationActivators
{
    /// <summary>
    /// Plays wild animations on one wild object per reel column. A start animation moves the
    /// column's object down to the icon's row; the cycle animation plays where the object stands.
    /// </summary>
    public class WildActivator : IReelAnimationActivator
    {
        /// <summary>
        /// Asks for the looping cycle animation instead of a numbered start animation.
        /// </summary>
        public const int CycleAnimation = int.MaxValue;

        protected const string StartState = "start";
        protected const string CycleState = "cycle";
        protected const string StopState = "default";

        private readonly GameComponent[] _wildObjects;
        private readonly Vector2D[] _columnPositions;

        /// <summary>
        /// The objects stand at the top row of their columns when given; their rows are counted
        /// from there.
        /// </summary>
        public WildActivator(GameComponent[] wildObjects)
        {
            _wildObjects = wildObjects;
            _columnPositions = new Vector2D[wildObjects.Length];
            for (int i = 0; i < wildObjects.Length; i++)
            {
                var transform = wildObjects[i]?.GetTransformModel();
                if (transform != null)
                {
                    _columnPositions[i] = transform.Position;
                }
            }
        }

        public ReelEngine Engine { get; set; }

        public virtual void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            var wild = GetWild(reelNumber);
            if (wild == null)
            {
                return;
            }

            var transform = wild.GetTransformModel();
            if (animationNumber != CycleAnimation && transform != null && Engine != null)
            {
                transform.Position = _columnPositions[reelNumber] + new Vector2D(0, Engine.ReelConfig.SymbolSize.Y * iconPosition);
            }

            wild.PostStateMachineEvent(GetStateName(animationNumber));
        }

        public virtual void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            GetWild(reelNumber)?.PostStateMachineEvent(StopState);
        }

        /// <summary>
        /// The length of the animation's state in milliseconds, or 0 when the column has no such
        /// state.
        /// </summary>
        public virtual float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            var wild = GetWild(reelNumber);
            return wild == null ? 0f : wild.FindStateDuration(GetStateName(animationNumber));
        }

        public virtual void Deinitialize()
        {
            foreach (var wild in _wildObjects)
            {
                wild?.PostStateMachineEvent(StopState);
            }
        }

        protected static string GetStateName(int animationNumber)
        {
            return animationNumber == CycleAnimation ? CycleState : StartState;
        }

        private GameComponent GetWild(int reelNumber)
        {
            return reelNumber >= 0 && reelNumber < _wildObjects.Length ? _wildObjects[reelNumber] : null;
        }
    }
}
