/*
 * Drives the icon nodes of one movable-icons group by posting state machine events to them by grid
 * position. Initialize must run first: it finds the holder under the scene node and caches one
 * icon node per grid cell in a flat list. Every other method indexes that list by position.
 * Subclasses pick the reel column that plays the leave animation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using TelmeRia.Slot.Slot.Slot182.Bugs;
using Monosyne.Scene.V3;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot268.Moving
{
    public class RightToLeftIconsController : IMovableIconsController
    {
        protected readonly ISlot268RegularConfig RegularConfig;

        /// <summary>
        /// Flat list indexed by grid position and filled only by Initialize. Indexing it before
        /// Initialize throws.
        /// </summary>
        private readonly IList<ControlNode> _icons = new List<ControlNode>();
        private readonly string _sceneId;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IMovableIconsNameConvention _nameConvention;

        protected virtual int LeaveAnimationReelId => 0;
        public RightToLeftIconsController(
            string sceneId, ISlotSceneProvider sceneProvider, 
            ISlot268RegularConfig regularConfig, IMovableIconsNameConvention nameConvention)
        {
            _sceneId = sceneId;
            _sceneProvider = sceneProvider;
            _nameConvention = nameConvention;
            RegularConfig = regularConfig;
        }

        public void Initialize()
        {
            var icons = _sceneProvider.SlotScene.FindById<AbstractNode>(_sceneId).FindById<AbstractNode>(_nameConvention.IconsHolderId);
            _icons.Clear();
            // Cells run from 0 to ReelCount * LineCount - 1; for example, 5 reels and 3 lines give
            // icon_0 through icon_14. Clearing first keeps a repeated Initialize from appending
            // duplicates.
            for (var position = 0; position < RegularConfig.ReelCount * RegularConfig.LineCount; position++)
            {
                _icons.Add(icons.FindById<ControlNode>(string.Format(_nameConvention.IconPattern, position)));
            }
        }

        public void ShowIconsOnPosition(IList<int> positions)
        {
            foreach (var position in positions)
            {
                _icons[position].PostStateMachineEvent(_nameConvention.ActiveIconStateId);
            }
        }

        public void HideIconOnPosition(int position)
        {
            var icon = _icons[position];

            // The null check only covers a null entry in the list. A position outside the list
            // still throws.
            icon?.PostStateMachineEvent(_nameConvention.InactiveIconStateId);
        }

        public void ShowMoveAnimation(int position)
        {
            _icons[position].PostStateMachineEvent(_nameConvention.IconMoveAnimationId);
        }

        public void ShowChangeAnimation(ReplaceableIcon icon)
        {
            _icons[icon.Position].PostStateMachineEvent(_nameConvention.ChangeAnimationId);
        }

        public void ShowLeaveAnimation(IList<int> positions)
        {
            foreach(var position in positions)
            {
                // position % ReelCount is the reel column. With 5 reels and column 0 chosen,
                // position 10 plays the leave event, while position 14 (column 4) is skipped.
                if(position % RegularConfig.ReelCount == LeaveAnimationReelId)
                {
                    _icons[position].PostStateMachineEvent(_nameConvention.LeaveAnimationId);
                }
            }
        }

        /// <summary>
        /// Does nothing here, as does StopMoveAnimations. PlayChangeSoundAsync returns an already
        /// completed task.
        /// </summary>
        public void ShowAdditionalAnimation(IList<int> positions)
        {
        }

        public void StopMoveAnimations()
        {
        }

        public Task PlayChangeSoundAsync()
        {
            return Task.CompletedTask;
        }
    }
}
