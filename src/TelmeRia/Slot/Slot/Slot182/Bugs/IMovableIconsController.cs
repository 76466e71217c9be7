using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot182.Bugs
{
    /// <summary>
    /// Controler for moving animation and sounds of icons
    /// </summary>
    public interface IMovableIconsController
    {
        /// <summary>
        /// Initialize internal states
        /// </summary>
        void Initialize();

        /// <summary>
        /// Show bugs positions
        /// </summary>
        /// <param name="positions">New positions</param>
        void ShowIconsOnPosition(IList<int> positions);

        /// <summary>
        /// Hide bug
        /// </summary>
        /// <param name="position">Icons position</param>
        void HideIconOnPosition(int position);

        /// <summary>
        /// Show moving animation
        /// </summary>
        /// <param name="position">Bug position</param>
        void ShowMoveAnimation(int position);

        /// <summary>
        /// Show change animation
        /// </summary>
        /// <param name="icon">Bug and new Id</param>
        void ShowChangeAnimation(ReplaceableIcon icon);

        /// <summary>
        /// Show leave animation
        /// </summary>
        /// <param name="positions">Bug positions</param>
        void ShowLeaveAnimation(IList<int> positions);

        /// <summary>
        /// Show additional animation
        /// </summary>
        /// <param name="positions">Bug positions</param>
        void ShowAdditionalAnimation(IList<int> positions);

        /// <summary>
        /// Stop all moving animations
        /// </summary>
        void StopMoveAnimations();

        /// <summary>
        /// Play bugs change
        /// </summary>
        /// <returns>Task for awaiting</returns>
        Task PlayChangeSoundAsync();
    }
}
