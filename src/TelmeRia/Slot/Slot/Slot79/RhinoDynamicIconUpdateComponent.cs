/*
 * After a free spins End message, rewrites the drawable index of every stopped reel entity that
 * shows an icon from CUSTOM_ON_FS_ICONS. The index it writes is the one in the current response,
 * so those entities display exactly the response's icon. Load stores the game, and Initialize
 * looks up the drawable component index through it, so both must run before any message arrives.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Entities;
using ReelsEngine.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot79
{
    internal class RhinoDynamicIconUpdateComponent : ListenerSlotComponent, IListener<End>
    {
        private BaseReelsGame _reelsGame;
        private Index _drawableIndex;

        public override void Load(LoadContext context)
        {
            _reelsGame = context.ReelsGame;
        }

        public override void Initialize()
        {
            // Resolves the component slot once, so each Handle call can set it directly.
            _drawableIndex = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
        }
        
        public void Handle(End message)
        {
            ReplaceFreeSpinsIcons();
        }

        private void ReplaceFreeSpinsIcons()
        {
            var viewReels = CurrentResponse.ViewReels;

            // viewReels is indexed reel first, then row, matching GetStopedEntity(reelIndex,
            // lineIndex).
            for (int reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                for (int lineIndex = 0; lineIndex < viewReels[reelIndex].Count; lineIndex++)
                {
                    if (RhinoConstants.CUSTOM_ON_FS_ICONS.Contains(viewReels[reelIndex][lineIndex]))
                    {
                        _reelsGame.ReelEngine.GetStopedEntity(reelIndex, lineIndex).Set(_drawableIndex, viewReels[reelIndex][lineIndex]);
                    }
                }
            }
        }
    }
}
