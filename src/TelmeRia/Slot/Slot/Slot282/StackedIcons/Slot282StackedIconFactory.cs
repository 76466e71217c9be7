/*
 * Builds a stacked-icon control from a super-stack description. The icon id, height and width
 * select and initialise the resource, and the control is then placed on the reel grid.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.Slot.Slot282.StackedIcons.Icon;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot282.StackedIcons
{
    public class Slot282StackedIconFactory
    {
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IReelEngine _reelEngine;

        public Slot282StackedIconFactory(SlotUiControlFactory controlFactory, IReelEngine reelEngine)
        {
            _controlFactory = controlFactory;
            _reelEngine = reelEngine;
        }

        public async Task<ISlot282StackedIcon> CreateIconAsync(SuperStackDescription description, CancellationToken token)
        {
            var stackedIcon = await _controlFactory.CreateAndInitializeAsync<Slot282StackedIcon>(token, description.IconId, description.Size.Height, description.Size.Width);
            var symbolSizeInPixels = _reelEngine.ReelConfig.SymbolSize;
            var point = description.Position;
            // Pixel position is the symbol size times the grid position. For example, a 200x150
            // symbol at grid cell (2,1) gives (400,150), relative to the holder node the processor
            // attaches it to.
            stackedIcon.TransformModel.Position = new Vector2D(symbolSizeInPixels.X * point.X,
                symbolSizeInPixels.Y * point.Y);
            return stackedIcon;
        }
    }
}
