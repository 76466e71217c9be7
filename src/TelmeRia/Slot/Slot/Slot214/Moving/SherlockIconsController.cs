/*
 * Drives a grid of 30 icon nodes through their state machines. Every node id and event name comes
 * from the injected naming convention, so the same logic can serve different characters.
 * Initialize must run first: it fills the icon list from the holder node and finds the sound node.
 * Later calls index that list by grid position and post one event per icon. Leave animations play
 * only for positions in the columns that ShowLeaveAnimation selects, and subclasses can override
 * that choice.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot182.Bugs;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    /// <summary>
    /// Отображает иконки, играет анимации
    /// </summary>
    internal class SherlockIconsController : IMovableIconsController
    {
        #region Fields

        private readonly GameComponent _scene;

        private GameComponent _iconSound;

        protected readonly IMovableIconsNameConvention NameConvention;

        /// <summary>
        /// Indexed by grid position 0–29, in rows of 10 columns. The List indexer throws on a
        /// position outside that range.
        /// </summary>
        protected IList<GameComponent> Icons = new List<GameComponent>();
        
        #endregion

        #region Constructors and Initializers
        
        public SherlockIconsController(GameComponent scene, IMovableIconsNameConvention nameConvention)
        {
            _scene = scene;
            NameConvention = nameConvention;
        }

        public void Initialize()
        {
            var holder = _scene.FindById(NameConvention.IconsHolderId);
            // Clearing first stops a repeated Initialize from growing the list past 30 entries.
            Icons.Clear();
            for (int i = 0; i < 30; i++)
            {
                // With CharacterNameConvention, index 12 looks up "icon_12" under the holder.
                Icons.Add(holder.FindById(string.Format(NameConvention.IconPattern, i)));
            }
            
            _iconSound = holder.FindById(NameConvention.IconSoundId);
        }
        #endregion

        public void ShowIconsOnPosition(IList<int> positions)
        {
            foreach (int position in positions)
            {
                Icons[position].PostStateMachineEvent(NameConvention.ActiveIconStateId);
            }
        }

        public void HideIconOnPosition(int position)
        {
            var icon = Icons[position];
            // A position whose node was not found is skipped, so no event is posted to null.
            if (icon == null)
            {
                return;
            }

            icon.PostStateMachineEvent(NameConvention.InactiveIconStateId);
        }

        public void ShowMoveAnimation(int position)
        {
            Icons[position].PostStateMachineEvent(NameConvention.IconMoveAnimationId);
        }
        
        public void ShowChangeAnimation(ReplaceableIcon icon)
        {
            Icons[icon.Position].PostStateMachineEvent(NameConvention.ChangeAnimationId);
        }

        public virtual void ShowLeaveAnimation(IList<int> positions)
        {
            foreach (int position in positions)
            {
                // Position 15 gives column 5 and plays the animation. Position 23 gives column 3
                // and is skipped.
                var column = position % 10;
                if (column == 0 || column == 5) //1,6
                {
                    Icons[position].PostStateMachineEvent(NameConvention.LeaveAnimationId);
                }
            }
        }

        public void ShowAdditionalAnimation(IList<int> positions)
        {
            //Nothig
        }

        public void StopMoveAnimations()
        {
            //Nothig
        }

        public Task PlayChangeSoundAsync()
        {
            // Returns the task of the "play" event so callers can await the sound. _iconSound is
            // set only by Initialize.
            return _iconSound.PostStateMachineEventAsync("play");
        }
    }
}
