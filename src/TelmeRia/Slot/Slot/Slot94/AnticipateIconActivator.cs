/*
 * Plays a named animation on the reel entity that shows one configured icon, acting as one
 * activator in an anticipation chain. Start and Stop ignore calls for any other icon index. Start
 * first stops the position it animated last, so this activator animates at most one position at a
 * time, and Stop clears that memory. Entities come from the reel engine's entity cache by reel and
 * position, and missing entities are skipped.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.SlotCommon.Slot94;
using Monosyne.Entities;
using ReelsEngine.V2ToV3Migration;
using System;


namespace TelmeRia.Slot.Slot.Slot94
{
    class AnticipateIconActivator : IReelAnimationActivator
    {
        private readonly GameEnvironment _gameEnvironment;
        private readonly String _animationName;
        private readonly Int32 _currentIconIndex;
        private readonly Int32 _countRows;

        /// <summary>
        /// Holds the arguments of the last Start call that passed the icon filter; it is null
        /// before any Start and after a Stop.
        /// </summary>
        private IReelActivatorParameters _previousParameters;

        public ReelEngine Engine { get; set; }

        public AnticipateIconActivator(Int32 currentIconIndex, GameEnvironment gameEnvironment, String animationName)
        {
            _currentIconIndex = currentIconIndex;
            _gameEnvironment = gameEnvironment;
            _animationName = animationName;
            // The row count is fixed at construction from the reel config's LineCount.
            _countRows = _gameEnvironment.ReelConfig.LineCount;
        }

        public void Deinitialize()
        {

        }

        public void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            if (iconIndex != _currentIconIndex)
            {
                return;
            }

            ReelActivatorParameters parameters =
                new ReelActivatorParameters(reelNumber, iconPosition, iconIndex, animationNumber);

            if (_previousParameters != null)
            {
                Stop(_previousParameters.ReelNumber, _previousParameters.IconPosition, _previousParameters.IconIndex,
                    _previousParameters.AnimationNumber);
            }

            Entity entity = _gameEnvironment.ReelEngine.EntityCache[parameters.ReelNumber, parameters.IconPosition];

            if (entity != null)
            {
                _gameEnvironment.ReelEngine.StartAnimation(entity, _animationName);
            }

            _previousParameters = parameters;
        }

        public void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            if (iconIndex != _currentIconIndex)
            {
                return;
            }

            for (Int32 row = 0; row < _countRows; row++)
            {
                Entity entity = _gameEnvironment.ReelEngine.EntityCache[reelNumber, iconPosition];
                if (entity != null)
                {
                    _gameEnvironment.ReelEngine.StopAnimation(entity, _animationName);
                }
            }

            _previousParameters = null;
        }

        public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            // Returns the named animation's length in milliseconds for the icon on that reel, or 0
            // when the icon or the action is missing; iconPosition and animationNumber are not
            // used.
            var icon = _gameEnvironment.IconModel.Icon(iconIndex, true, reelNumber);
            if (icon != null && icon.GetActions().TryGetValue(_animationName, out var action))
            {
                return action.DurationInMilliseconds;
            }

            return 0f;
        }
    }
}
