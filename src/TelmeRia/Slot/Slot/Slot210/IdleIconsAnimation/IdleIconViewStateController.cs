/*
 * Controls one entry in a shared list of drawable overlay icons. The entry is moved off screen
 * when a win covers any of its cells, and the saved original entry is restored later.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot210.IdleIconsAnimation
{
    internal class IdleIconViewStateController
    {
        /// <summary>
        /// The icon is pushed far down instead of being removed, so the list indexes held by other
        /// controllers stay valid.
        /// </summary>
        private const int YOutOfViewPort = 3000;
        private readonly IReadOnlyList<int> _iconIndexes;
        private readonly List<IconsInfo> _drawableIcons;
        private readonly IconsInfo _originalInfo;
        private readonly int _iconIndex;

        public IdleIconViewStateController(List<IconsInfo> drawableIcons, int iconIndex, IReadOnlyList<int> iconIndexes)
        {
            _drawableIcons = drawableIcons;
            _iconIndex = iconIndex;
            _iconIndexes = iconIndexes;
            // The entry is captured at construction. The list is the scene's own list, held by
            // reference, so ResetIcon restores exactly what was drawn.
            _originalInfo = _drawableIcons[iconIndex];
        }

        public void UpdateIcon(IReadOnlyList<int> winIndexes)
        {
            // winIndexes contains cell indexes from the same reel + row × ReelCount scheme used to
            // build _iconIndexes.
            if (winIndexes.Any(i => _iconIndexes.Contains(i)))
            {
                Vector2D position = new Vector2D(_originalInfo.Position.X, YOutOfViewPort);

                // A new entry keeps the X position, id and icon, and only Y changes.
                _drawableIcons[_iconIndex] = new IconsInfo
                {
                    Position = position,
                    Id = _originalInfo.Id,
                    Icon = _originalInfo.Icon
                };
            }
        }

        public void ResetIcon()
        {
            _drawableIcons[_iconIndex] = _originalInfo;
        }
    }
}
