/*
 * Plays one named animation on reel icons whose index, or whose complex index, is in a configured
 * list, across the reel engines of a multi-engine machine. Start and Stop both filter the icon,
 * turn the incoming position into a row of that engine's current view reel, and look up the icon's
 * entity in that engine's cache. One set of parameters is remembered between calls, so a new Start
 * stops the previous icon first and Stop clears it. The engine, icon model and view reel for an
 * icon come from a scan of each engine's scatter and wild lists, with engine 0 as the fallback.
 */
namespace TelmeRia.Slot.Slot.Slot122
{
    using System.Collections.Generic;
    using Core;
    using Core.AnimationActivators;
    using Monosyne.Entities;
    using ReelsEngine;
    using ReelsEngine.V2ToV3Migration;
    using Shared.Slot.MultiEngine;
    using SlotCommon.Slot94;

    internal class Slot122AnticipateIconsActivator : IReelAnimationActivator
    {
        private readonly List<int> _iconsIndexes;
        private readonly MultiEngineMachineEnvironment _gameEnvironment;
        private readonly string _animationName;

        /// <summary>
        /// Parameters of the icon last started; null means nothing is remembered as running. Start
        /// sets it only while it is null, and Stop clears it.
        /// </summary>
        private IReelActivatorParameters _previousParameters;

        public Slot122AnticipateIconsActivator(List<int> iconsIndexes, MultiEngineMachineEnvironment gameEnvironment, string animationName)
        {
            _iconsIndexes = iconsIndexes;
            _gameEnvironment = gameEnvironment;
            _animationName = animationName;
        }

        public ReelEngine Engine { get; set; }

        public void Deinitialize()
        {
        }

        public void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            // GetComplexIndex returns -1 for icons that no engine lists as a scatter, so for those
            // icons the raw index decides.
            if (!_iconsIndexes.Contains(GetComplexIndex(iconIndex)) && !_iconsIndexes.Contains(iconIndex))
            {
                return;
            }

            // The incoming position is replaced by a row index in the engine's view reel, and both
            // the entity lookup and the remembered parameters use that row.
            int iconPositionInReel = FixIconPosition(reelNumber, iconIndex, iconPosition);

            var parameters = new ReelActivatorParameters(reelNumber, iconPositionInReel, iconIndex, animationNumber);

            // Any call whose animation number is not -2 first stops the remembered icon. That Stop
            // also clears _previousParameters, so the check below lets the new icon start.
            if (_previousParameters != null && animationNumber != -2)
            {
                Stop(_previousParameters.ReelNumber, _previousParameters.IconPosition, _previousParameters.IconIndex, _previousParameters.AnimationNumber);
            }

            var entity = GetReelEngine(iconIndex).EntityCache[parameters.ReelNumber, parameters.IconPosition];

            // The animation starts only when nothing is still remembered as running, so a -2 call
            // over a running icon leaves it, and its stored position, as they are.
            if (entity != null && _previousParameters == null)
            {
                GetReelEngine(iconIndex).StartAnimation(entity, _animationName);
            }

            // Parameters are remembered even when the entity was null, so the next Start that is
            // not -2 still calls Stop on that position.
            _previousParameters = _previousParameters ?? parameters;
        }


        public void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            if (!_iconsIndexes.Contains(GetComplexIndex(iconIndex)) && !_iconsIndexes.Contains(iconIndex))
            {
                return;
            }

            int iconPositionInReel = FixIconPosition(reelNumber, iconIndex, iconPosition);

            // An icon that is filtered out returns earlier and leaves any remembered parameters in
            // place; a missing entity skips the animation but still clears them.
            var entity = GetReelEngine(iconIndex).EntityCache[reelNumber, iconPositionInReel];

            if (entity != null)
            {
                GetReelEngine(iconIndex).StopAnimation(entity, _animationName);
            }

            _previousParameters = null;
        }

        public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            // Reads the named action on the animated icon from the icon's own engine model and
            // returns its duration in milliseconds, or 0 when the icon or the action is missing.
            var icon = GetIconModel(iconIndex).Icon(iconIndex, true, reelNumber);
            if (icon != null)
            {
                if (icon.GetActions().TryGetValue(_animationName, out var action))
                {
                    return action.DurationInMilliseconds;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the ComplexIndex of the super symbol with this index from the first engine whose
        /// scatter list contains it, or -1 when no engine lists it.
        /// </summary>
        private int GetComplexIndex(int iconIndex)
        {
            for (var i = 0; i < _gameEnvironment.MultiSlotParams.Params.Count; i++)
            {
                var param = _gameEnvironment.MultiSlotParams.Params[i];
                if (param.ScatterIcons.Exists(item => item.IconIndex == iconIndex))
                {
                    return param.SuperSymbols.Find(item => item.Index == iconIndex).ComplexIndex;
                }
            }

            return -1;
        }

        private IIconModel GetIconModel(int iconIndex)
        {
            var engineIndex = 0;
            for (var i = 0; i < _gameEnvironment.MultiSlotParams.Params.Count; i++)
            {
                var param = _gameEnvironment.MultiSlotParams.Params[i];

                if (param.ScatterIcons.Exists(item => item.IconIndex == iconIndex) || param.WildIcons.Exists(item => item.IconIndex == iconIndex))
                {
                    engineIndex = i;
                    break;
                }
            }

            return _gameEnvironment.MultiIconModels[engineIndex];
        }

        private ReelEngine GetReelEngine(int iconIndex)
        {
            var engineIndex = 0;
            for (var i = 0; i < _gameEnvironment.MultiSlotParams.Params.Count; i++)
            {
                var param = _gameEnvironment.MultiSlotParams.Params[i];

                if (param.ScatterIcons.Exists(item => item.IconIndex == iconIndex) || param.WildIcons.Exists(item => item.IconIndex == iconIndex))
                {
                    engineIndex = i;
                    break;
                }
            }

            return _gameEnvironment.MultiReelEngines.ReelEngines[engineIndex];
        }

        /// <summary>
        /// Returns the first row whose stored value equals either iconPosition or iconIndex, or 0
        /// when none matches. Example: for the reel [5, 7, 9] with position 1 and icon 9, rows 0
        /// and 1 do not match and row 2 holds 9, so the result is 2.
        /// </summary>
        private int FixIconPosition(int reelNumber, int iconIndex, int iconPosition)
        {
            var iconPositionInReel = 0;
            var reelEngineIndex = GetEngineIndex(iconIndex);
            var reel = _gameEnvironment.MultiResponseHolder.SubViewReels[reelEngineIndex][reelNumber];
            for (var j = 0; j < reel.Count; j++)
            {
                if (reel[j] == iconPosition || reel[j] == iconIndex)
                {
                    iconPositionInReel = j;
                    break;
                }
            }

            return iconPositionInReel;
        }

        /// <summary>
        /// Gives the first engine whose scatter or wild list contains the icon, else 0.
        /// GetIconModel and GetReelEngine run the same search, so all three pick the same engine
        /// for a given icon.
        /// </summary>
        private int GetEngineIndex(int iconIndex)
        {
            var engineIndex = 0;
            for (var i = 0; i < _gameEnvironment.MultiSlotParams.Params.Count; i++)
            {
                var param = _gameEnvironment.MultiSlotParams.Params[i];

                if (param.ScatterIcons.Exists(item => item.IconIndex == iconIndex) || param.WildIcons.Exists(item => item.IconIndex == iconIndex))
                {
                    engineIndex = i;
                    break;
                }
            }

            return engineIndex;
        }
    }
}
