/*
 * Tracks which grid positions hold walking wilds and animates them from one respin response to the
 * next. Each request first hides the previous merged icons. It then plays move and leave
 * animations for the positions recorded last time and clears those lists. Next it records the new
 * response's collide icons and starts a delay timer whose expiry redraws the characters and plays
 * merge animations. Finally it refills the position lists from the new sticky indexes. The three
 * icon controllers share the same position numbering.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Ext;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using TelmeRia.Slot.Slot.Slot182.Bugs;

namespace TelmeRia.Slot.Slot.Slot268.Moving
{
    public class Slot268WalkingWildController
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlot268RegularConfig _regularConfig;
        private readonly ISlot268ReSpinsConfig _reSpinsConfig;
        private readonly IMovableIconsController _rightToLeftIconsController;
        private readonly IMovableIconsController _leftToRightIconsController;
        private readonly Slot268WalkingWildSoundController _soundController;
        private readonly IMovableIconsController _bothIconsController;
        private readonly ReplaceableIconFactory _iconFactory;
        /// <summary>
        /// Positions recorded from the previous response's sticky indexes. The next MovingProcess
        /// animates and clears them.
        /// </summary>
        private readonly IList<int> _rightToLeftIconsOnReels = new List<int>();
        private readonly IList<int> _leftToRightOnReels = new List<int>();
        /// <summary>
        /// Collide icons of the latest response. While this list is non-empty,
        /// ConditionalRefreshCharacterIcons does nothing and ShowCharacterIcons leaves these
        /// positions out.
        /// </summary>
        private IList<ReplaceableIcon> _collides = new List<ReplaceableIcon>();
        private GameTimer _timer;

        public Slot268WalkingWildController(
            IFramePulse framePulse,
            ISlot268RegularConfig regularConfig,
            ISlot268ReSpinsConfig reSpinsConfig,
            IMovableIconsController rightToLeftIconsController,
            IMovableIconsController leftToRightIconsController,
            Slot268WalkingWildSoundController soundController,
            IMovableIconsController bothIconsController)
        {
            _framePulse = framePulse;
            _regularConfig = regularConfig;
            _reSpinsConfig = reSpinsConfig;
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

        public void MovingProcess(SpinResponse current, SpinResponse previous)
        {
            HideCollideIcons();
            MoveCharacterIcons(_rightToLeftIconsController, _rightToLeftIconsOnReels);
            MoveCharacterIcons(_leftToRightIconsController, _leftToRightOnReels);
            // The move sound plays only when something moved. Skipping the clear when both lists
            // are empty changes nothing.
            if (!_rightToLeftIconsOnReels.IsNullOrEmpty() || !_leftToRightOnReels.IsNullOrEmpty())
            {
                _soundController.PlayMoveSound();
                _rightToLeftIconsOnReels.Clear();
                _leftToRightOnReels.Clear();
            }

            // The list is replaced rather than appended, so the next HideCollideIcons hides only
            // this response's collide positions.
            _collides = current.FindIcons(_reSpinsConfig.CollideIconId)
                .Select(x => _iconFactory.Create(x, _reSpinsConfig.CollideIconId)).ToList();
            if (!_collides.IsNullOrEmpty())
            {
                // ShowCollideIcons runs when the timer elapses after MoveToCollideDelay, not
                // immediately.
                CreateTimer();
                _soundController.PlayMergeSound();
            }

            // The lists are refilled only when the response has sticky positions. With none, they
            // stay empty after the clear above.
            if (IsActive(current.StickyIndexes))
            {
                FillCharacterIcons(current);
            }
        }

        public void OnInitGameProcess(SpinResponse current, SpinResponse previous)
        {
            // Recovery fills and draws the icons straight away, without any move or leave
            // animation.
            FillCharacterIcons(current);
            ShowCharacterIcons();
        }

        public bool IsActive(List<int> stickies)
        {
            return stickies.Count != 0;
        }

        public void ConditionalRefreshCharacterIcons()
        {
            if (_collides.IsNullOrEmpty())
            {
                RefreshCharacterIcons();
            }
        }

        public void TimerStop()
        {
            _timer?.Stop();
        }

        private void RefreshCharacterIcons()
        {
            HideCharacterIcons();
            ShowCharacterIcons();
        }

        private void CreateTimer()
        {
            _timer = new GameTimer(_reSpinsConfig.MoveToCollideDelay, _framePulse);
            _timer.Elapsed += ShowCollideIcons;
        }

        private void ShowCollideIcons()
        {
            // The handler detaches itself first, so it runs once per timer.
            _timer.Elapsed -= ShowCollideIcons;
            RefreshCharacterIcons();
            foreach (var x in _collides)
            {
                _bothIconsController.ShowChangeAnimation(x);
            }
        }

        private void HideCollideIcons()
        {
            foreach (var x in _collides)
            {
                _bothIconsController.HideIconOnPosition(x.Position);
            }
        }

        private void FillCharacterIcons(SpinResponse response)
        {
            foreach (var position in response.StickyIndexes)
            {
                // Each sticky position goes to a list according to the icon in its cell. Any other
                // icon id is added to both lists, so it moves in both directions.
                if (IsCharacterIcon(response.ViewReels, position, new[] {_reSpinsConfig.RightToLeftIconId}))
                {
                    _rightToLeftIconsOnReels.Add(position);
                }
                else if (IsCharacterIcon(response.ViewReels, position, new[] {_reSpinsConfig.LeftToRightIconId}))
                {
                    _leftToRightOnReels.Add(position);
                }
                else
                {
                    _rightToLeftIconsOnReels.Add(position);
                    _leftToRightOnReels.Add(position);
                }
            }
        }

        private bool IsCharacterIcon(List<List<int>> icons, int position, IEnumerable<int> characterIconIds)
        {
            // ViewReels is indexed [reel][row]. With 5 reels, position 7 reads reel 7 % 5 = 2, row
            // 7 / 5 = 1.
            return characterIconIds.Contains(icons[position % _regularConfig.ReelCount][position / _regularConfig.ReelCount]);
        }

        private void MoveCharacterIcons(IMovableIconsController controller, IList<int> icons)
        {
            foreach (var position in icons)
            {
                controller.ShowMoveAnimation(position);
            }

            // The whole list is passed, and the controller keeps only the positions in its own
            // leave column.
            controller.ShowLeaveAnimation(icons);
        }

        private void ShowCharacterIcons()
        {
            // Collide positions are removed from both lists, so a cell showing a merge does not
            // also show a character.
            var collidesPositions = _collides.Select(x => x.Position).ToList();

            _rightToLeftIconsController.ShowIconsOnPosition(_rightToLeftIconsOnReels.Except(collidesPositions).ToList());
            _leftToRightIconsController.ShowIconsOnPosition(_leftToRightOnReels.Except(collidesPositions).ToList());
        }

        private void HideCharacterIcons()
        {
            // Every cell is hidden in both direction controllers, not only the recorded positions,
            // before the icons are shown again.
            for (int i = 0; i < _regularConfig.LineCount * _regularConfig.ReelCount; i++)
            {
                _rightToLeftIconsController.HideIconOnPosition(i);
                _leftToRightIconsController.HideIconOnPosition(i);
            }
        }
    }
}
