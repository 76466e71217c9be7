using System;
using System.Collections.Generic;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
    /// <summary>
    /// One machine as the lobby shows it: its id, what a click and a long tap on its icon do, the
    /// overlays it carries, and the changes its icon follows (overlays, download progress, lock
    /// animation, prize pool).
    /// </summary>
    public class SlotModel
    {
        public int MachineId { get; set; }

        /// <summary>
        /// Called with the clicked icon (null when the click did not come from an icon control),
        /// the machine id and where the icon sits.
        /// </summary>
        public Action<ILobbyIconUiControl, int, GameIconLocation> ClickAction { get; set; }

        public Action<int, GameIconLocation> LongClickAction { get; set; }

        /// <summary>
        /// Overlays that come and go at run time, laid on the icon together with the fixed ones.
        /// </summary>
        public IList<IconOverlay> DynamicOverlays { get; } = new List<IconOverlay>();

        public event Action<IconOverlay> OverlayAdded;

        public event Action<IconOverlay> OverlayRemoved;

        /// <summary>
        /// The machine's download progress, from 0 to 1.
        /// </summary>
        public event Action<float> DownloadProgress;

        /// <summary>
        /// Raised with the level that unlocks the machine.
        /// </summary>
        public event Action<string> LockAnimationTrigger;

        public event Action<string> PrizePoolUpdate;

        public event Action Deinitialized;

        /// <summary>
        /// Has the icons showing this model play their lock animation with the level that unlocks the machine.
        /// </summary>
        public void ShowLockAnimation(string level)
        {
            LockAnimationTrigger?.Invoke(level);
        }

        /// <summary>
        /// Tells the icons showing this model that it is dropped, so they let go of it.
        /// </summary>
        public void Deinitialize()
        {
            Deinitialized?.Invoke();
        }
    }
}
