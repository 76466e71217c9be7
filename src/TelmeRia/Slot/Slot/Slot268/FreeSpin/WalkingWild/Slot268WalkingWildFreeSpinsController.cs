/*
 * Moves walking wild character icons across the reels during free spins. Sticky positions from a
 * response are split into right-to-left and left-to-right lists, and the next MovingProcess
 * animates those icons moving and leaving before refilling the lists from the new response.
 * Collide icons are hidden at the start of each process and shown with a change animation after a
 * configured delay counted on the frame pulse. Character icons are never drawn on collide
 * positions. The two position lists and _collides carry state from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using TelmeRia.Slot.Slot.Slot182.Bugs;
using TelmeRia.Slot.Slot.Slot268.Moving;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot268.FreeSpin.WalkingWild
{
    public class Slot268WalkingWildFreeSpinsController
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlot268RegularConfig _regularConfig;
        private readonly ISlot268FreeSpinConfig _freeSpinConfig;
        private readonly IMovableIconsController _rightToLeftIconsController;
        private readonly IMovableIconsController _leftToRightIconsController;
        private readonly Slot268WalkingWildSoundController _soundController;
        private readonly IMovableIconsController _bothIconsController;
        private readonly ReplaceableIconFactory _iconFactory;
        /// <summary>
        /// Flat positions of icons moving right to left. They are filled after a spin and consumed
        /// by the next MovingProcess.
        /// </summary>
        private readonly IList<int> _rightToLeftIconsOnReels = new List<int>();
        private readonly IList<int> _leftToRightOnReels = new List<int>();
        private GameTimer _timer;
        /// <summary>
        /// Collide icons of the latest response; MovingProcess replaces them and ClearIcons empties
        /// them.
        /// </summary>
        private IList<ReplaceableIcon> _collides = new List<ReplaceableIcon>();

        public Slot268WalkingWildFreeSpinsController(IFramePulse framePulse, ISlot268RegularConfig regularConfig, ISlot268FreeSpinConfig freeSpinConfig, IMovableIconsController rightToLeftIconsController, IMovableIconsController leftToRightIconsController, Slot268WalkingWildSoundController soundController, IMovableIconsController bothIconsController)
        {
            _framePulse = framePulse;
            _regularConfig = regularConfig;
            _freeSpinConfig = freeSpinConfig;
            _rightToLeftIconsController = rightToLeftIconsController;
            _leftToRightIconsController = leftToRightIconsController;
            _soundController = soundController;
            _bothIconsController = bothIconsController;
            _iconFactory = new ReplaceableIconFactory(regularConfig.ReelCount);
        }

        public void Initialize()
        {
            _rightToLeftIconsController.Initialize();
            _bothIconsController.Initialize();
            _leftToRightIconsController.Initialize();
        }

        /// <summary>
        /// Steps run in a fixed order: hide the last spin's collide icons, animate the icons
        /// recorded from the previous response, then record the new response. The lists are cleared
        /// after moving so the same icons are not moved again, and the move sound plays only when
        /// something was recorded.
        /// </summary>
        public void MovingProcess(SpinResponse current, SpinResponse previous)
        {
            HideCollideIcons();

            MoveCharacterIcons(_rightToLeftIconsController, _rightToLeftIconsOnReels);
            MoveCharacterIcons(_leftToRightIconsController, _leftToRightOnReels);

            if (!_rightToLeftIconsOnReels.IsNullOrEmpty() ||
                !_leftToRightOnReels.IsNullOrEmpty())
            {
                _soundController.PlayMoveSound();
                _rightToLeftIconsOnReels.Clear();
                _leftToRightOnReels.Clear();
            }

            // Collide icons are recomputed from the current response, replacing the previous
            // spin's set.
            _collides = current.FindIcons(new[] { _freeSpinConfig.CollideIconId })
                .Select(x => _iconFactory.Create(x, _freeSpinConfig.CollideIconId))
                .ToList();

            if (!_collides.IsNullOrEmpty())
            {
                // A timer is created only when collide icons exist. When it elapses,
                // ShowCollideIcons refreshes the character icons and plays the change animations.
                CreateTimer();
            }

            // Lists are refilled only when the response has sticky indexes, so a spin without
            // stickies leaves nothing to move on the next call.
            if (IsActive(current.StickyIndexes))
            {
                FillCharacterIcons(current);
            }
        }

        /// <summary>
        /// On game load the stickies are recorded and shown at once, with no move animation.
        /// </summary>
        public void OnInitGame(SpinResponse current, SpinResponse previous)
        {
            FillCharacterIcons(current);
            ShowCharacterIcons();
        }

        public bool IsActive(List<int> stickies)
        {
            return stickies.Count != 0;
        }

        /// <summary>
        /// While collide icons exist, the refresh is left to ShowCollideIcons, which performs it
        /// after the delay.
        /// </summary>
        public void ConditionalRefreshCharacterIcons()
        {
            if (_collides.IsNullOrEmpty())
            {
                RefreshCharacterIcons();
            }
        }

        public void StopTimer()
        {
            _timer?.Stop();
        }

        public void ClearIcons()
        {
            _leftToRightOnReels.Clear();
            _rightToLeftIconsOnReels.Clear();
            _collides.Clear();
        }

        private void RefreshCharacterIcons()
        {
            HideCharacterIcons();
            ShowCharacterIcons();
        }

        private void CreateTimer()
        {
            _timer = new GameTimer(_freeSpinConfig.MoveToCollideDelay, _framePulse);
            _timer.Elapsed += ShowCollideIcons;
        }

        /// <summary>
        /// The handler removes itself first, so it runs once per timer.
        /// </summary>
        private void ShowCollideIcons()
        {
            _timer.Elapsed -= ShowCollideIcons;
            RefreshCharacterIcons();

            foreach (var collide in _collides)
            {
                _bothIconsController.ShowChangeAnimation(collide);
            }
        }

        private void HideCollideIcons()
        {
            foreach (var collide in _collides)
            {
                _bothIconsController.HideIconOnPosition(collide.Position);
            }
        }

        private void FillCharacterIcons(SpinResponse response)
        {
            foreach (var stickyIndex in response.StickyIndexes)
            {
                // A sticky showing the right-to-left id goes to the first list, and one showing
                // the left-to-right id goes to the second. A sticky with any other icon is added
                // to both lists, so it is animated by both controllers.
                if (IsCharacterIcon(response.ViewReels, stickyIndex, new[] { _freeSpinConfig.RightToLeftIconId }))
                {
                    _rightToLeftIconsOnReels.Add(stickyIndex);
                }
                else if (IsCharacterIcon(response.ViewReels, stickyIndex, new[] { _freeSpinConfig.LeftToRightIconId }))
                {
                    _leftToRightOnReels.Add(stickyIndex);
                }
                else
                {
                    _rightToLeftIconsOnReels.Add(stickyIndex);
                    _leftToRightOnReels.Add(stickyIndex);
                }
            }
        }

        private bool IsCharacterIcon(List<List<int>> icons, int position, IEnumerable<int> characterIconIds)
        {
            // Flat positions count across the reels first: reel = position % ReelCount and row =
            // position / ReelCount. For example, with 5 reels, position 7 is reel 2, row 1.
            return characterIconIds.Contains(icons[position % _regularConfig.ReelCount][position / _regularConfig.ReelCount]);
        }

        private void MoveCharacterIcons(IMovableIconsController controller, IList<int> icons)
        {
            foreach (var icon in icons)
            {
                controller.ShowMoveAnimation(icon);
            }

            // After each position's move animation, the leave animation receives the whole list at
            // once.
            controller.ShowLeaveAnimation(icons);
        }

        /// <summary>
        /// Collide positions are excluded so character icons are not drawn over them; Except also
        /// drops duplicate positions.
        /// </summary>
        private void ShowCharacterIcons()
        {
            var collidesPositions = _collides.Select(x => x.Position).ToList();

            _rightToLeftIconsController.ShowIconsOnPosition(_rightToLeftIconsOnReels.Except(collidesPositions).ToList());
            _leftToRightIconsController.ShowIconsOnPosition(_leftToRightOnReels.Except(collidesPositions).ToList());
        }

        public void HideCharacterIcons()
        {
            // Hides every cell of the LineCount by ReelCount grid on all three controllers. For
            // example, 3 lines and 5 reels clear positions 0 through 14.
            for (int i = 0; i < _regularConfig.LineCount * _regularConfig.ReelCount; i++)
            {
                _rightToLeftIconsController.HideIconOnPosition(i);
                _leftToRightIconsController.HideIconOnPosition(i);
                _bothIconsController.HideIconOnPosition(i);
            }
        }
    }
}
