/*
 * Reacts to each reel stopping on the respin engine by getting that reel's prizes from the data
 * provider. Those prizes go first to the icon controller for animation and then to the prize grid
 * to appear. Initialize and Unsubscribe attach and detach the same handler, so they are expected
 * to run as a pair.
 */
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers;
using Monosyne.Content;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic
{
    public class Slot278RespinComponent : SlotComponent
    {
        private readonly IMultiReelEngine _engines;
        private readonly ISlot278Config _config;

        private readonly Slot278PrizeGridController _grid;
        private readonly Slot278RespinIconController _controller;
        private readonly Slot278PrizeGridDataProvider _dataProvider;
        public Slot278RespinComponent(
            IMultiReelEngine engines,
            Slot278PrizeGridController grid,
            Slot278RespinIconController controller,
            Slot278PrizeGridDataProvider dataProvider,
            ISlot278Config config)
        {
            _dataProvider = dataProvider;
            _controller = controller;
            _engines = engines;
            _config = config;
            _grid = grid;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The engine index comes from config; the handler only fires for the respin engine's
            // reels.
            _engines.ReelEngines[_config.RespinEngineIndex].ReelStoped += OnReelStoped;
        }

        public override void Unsubscribe()
        {
            _engines.ReelEngines[_config.RespinEngineIndex].ReelStoped -= OnReelStoped;
            base.Unsubscribe();
        }

        private void OnReelStoped(int reel)
        {
            // The reel index is the respin engine's own reel number, and the provider shifts it by
            // the reel offset itself.
            var prizes = _dataProvider.GetRespinIconsForReel(reel);
            // The controller animates the prizes before the grid shows them appearing, and both
            // get the same list.
            _controller.AnimatePrizes(prizes);
            _grid.ShowAppear(prizes);
        }
    }
}
