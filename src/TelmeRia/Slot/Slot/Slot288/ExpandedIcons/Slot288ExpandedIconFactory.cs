/*
 * Builds the scene control for one expanded icon from a calculated positioned item. It passes the
 * item's height to the control factory, copies the reel position and size onto the icon, and
 * places its node at the matching pixel offset on the reel grid.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot280.Frame;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Icon;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons
{
    public class Slot288ExpandedIconFactory
    {
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IReelEngine _reelEngine;

        public Slot288ExpandedIconFactory(SlotUiControlFactory controlFactory, IReelEngine reelEngine)
        {
            _controlFactory = controlFactory;
            _reelEngine = reelEngine;
        }

        public async Task<ISlot288ExpandedIcon> CreateIconAsync(Slot280PositionedItemInfo info, CancellationToken token)
        {
            var icon = await _controlFactory.CreateAndInitializeAsync<Slot288ExpandedIcon>(token, info.Size.Height);
            var symbolSize = _reelEngine.ReelConfig.SymbolSize;
            var iconPosition = info.Position;
            // ReelsPosition and ReelsSize are what Slot288IconsAppearingController later reads to
            // find which reel cells the icon covers.
            icon.ReelsPosition = info.Position;
            icon.ReelsSize = info.Size;
            // X is the reel and Y is the line, as the calculator builds them. With a symbol size
            // of (200, 150), position (2, 1) maps to (400, 150).
            icon.TransformModel.Position = new Vector2D(symbolSize.X * iconPosition.X, symbolSize.Y * iconPosition.Y);
            return icon;
        }
    }
}
