/*
 * Animates one wild icon id on the reels. When that wild starts, it also draws a static icon at
 * each position given through SetWildsPositions. The first Start for the wild id consumes the
 * positions and Stop clears the drawn icons. Start and Stop ignore other icon ids, which only get
 * a duration.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.ReelsSceneObjects;
using ReelsEngine.ReelsSceneObjects;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot101.Wilds
{
    internal class Slot101WildActivator : IReelAnimationActivator
    {
        private readonly IconsNode _wildsDescriptionScene;
        private readonly Monosyne.Components.GameComponent _wildStaticIcon;

        /// <summary>
        /// Length of the wild icon's animation, read once in the constructor.
        /// </summary>
        private readonly float _duration;
        private readonly int _wildIconId;

        public ReelEngine Engine { get; set; }

        public void Deinitialize() { }

        /// <summary>
        /// Pending positions for static icons; SetWildsPositions replaces them, and Start and Stop
        /// empty them.
        /// </summary>
        private List<Monosyne.Vector2D> _winPositions = new List<Monosyne.Vector2D>();

        public Slot101WildActivator(ReelEngine reelEngine, IconsNode wildsDescriptionScene, int wildIconId, int staticIconId = -1)
        {
            _wildsDescriptionScene = wildsDescriptionScene;
            Engine = reelEngine;

            _wildIconId = wildIconId;
            _duration = reelEngine.IconModel.Icon(_wildIconId).GetActions()[string.Empty].DurationInMilliseconds;
            // -1 means the wild icon itself serves as the static icon.
            _wildStaticIcon = reelEngine.IconModel.Icon(staticIconId == -1 ? wildIconId : staticIconId, false);
        }

        public void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            if (iconIndex != _wildIconId)
                return;

            // Static icons are added before the animation starts. The positions are then cleared,
            // so later Starts in the same win add none until new positions arrive.
            foreach (var winPosition in _winPositions)
            {
                _wildsDescriptionScene.DrawableIcons.Add(new IconsInfo
                {
                    Icon = _wildStaticIcon,
                    Position = winPosition,
                });
            }

            _winPositions.Clear();
            Entity entity = Engine.GetStopedEntity(reelNumber, iconPosition);
            Engine.StartAnimation(entity);
        }

        public void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            if (iconIndex != _wildIconId)
                return;

            var entity = Engine.GetStopedEntity(reelNumber, iconPosition);
            Engine.StopAnimation(entity);
            _wildsDescriptionScene.DrawableIcons.Clear();
            _winPositions.Clear();
        }

        public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            if (iconIndex == _wildIconId)
                return _duration;

            var icon = Engine.IconModel.Icon(iconIndex, true, reelNumber);
            // Non-wild icons report twice their animation length, or 0 when the icon model returns
            // null.
            return icon != null
                ? icon.GetActions()[string.Empty].DurationInMilliseconds * 2
                : 0f;
        }

        public void SetWildsPositions(List<Monosyne.Vector2D> positions)
        {
            // Stores the caller's list itself, so the Clear calls in Start and Stop empty that
            // list too.
            _winPositions = positions;
        }
    }
}
