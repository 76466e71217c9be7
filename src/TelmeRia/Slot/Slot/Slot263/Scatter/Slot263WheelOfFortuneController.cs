/*
 * Runs the wheel-of-fortune popup for a scatter bonus. ShowAsync creates the popup, labels its
 * sectors with the given coin prizes, builds a wheel controller from the configured sectors and
 * states, shows the popup on the current stage's screen, and plays a click sound on each sector
 * change. RotateAsync must follow ShowAsync: it spins the wheel to the sector with the given
 * index, waits for it to stop, and lets the popup finish with a jackpot or coin win. Closing the
 * popup unhooks its close handler and disposes the wheel controller. Both calls check the current
 * stage's cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot263.Scatter;
using TelmeRia.Slot.Slot.Slot263.Wheel;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.SectorContent;
using TelmeRia.Slot.Wheel.WheelStates.Builder;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using IFramePulse = Monosyne.IFramePulse;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    internal class Slot263WheelOfFortuneController : IWheelOfFortuneController
    {
        private readonly IStageHolder _holder;
        private readonly SlotUiControlFactory _factory;
        private readonly Slot263WheelConfig _wheelConfig;
        private readonly IList<Slot263WheelSector> _sectorConfig;
        private IWheelOfFortunePopup _popup;
        private IWheelController _controller;
        private IReadOnlyList<IWheelSector> _sectors;

        public Slot263WheelOfFortuneController(IWheelOfFortuneConfig config, SlotUiControlFactory factory, IStageHolder holder)
        {
            _holder = holder;
            _factory = factory;
            _wheelConfig = config.WheelOfFortuneConfig;
            _sectorConfig = _wheelConfig.SectorPrizes;
        }

        public async Task ShowAsync(IList<double> coinPrizes)
        {
            var token = _holder.CurrentStage.StageCancellationToken;

            // The popup must exist before CreateWheelController, which reads its Wheel node for
            // the frame pulse and the sector labels.
            _popup = await CreateScatterPopupAsync(token);
            _controller = CreateWheelController(coinPrizes);

            token.ThrowIfCancellationRequested();

            _holder.CurrentStage.Screen.ShowPopupV3Async(_popup, token);

            _controller.SectorChanged += OnSectorChanged;
            _popup.OnClosed += PopupOnOnClosed;

            await _popup.ShowAsync();
        }

        public async Task RotateAsync(int sectorId, bool isJackpotWon)
        {
            var token = _holder.CurrentStage.StageCancellationToken;

            // sectorId indexes the built sector list, which follows the order of the configured
            // sector prizes.
            var sector = _sectors[sectorId];

            token.ThrowIfCancellationRequested();
            _controller.Start(sector);
            await _controller.WaitStopAsync();
            // Checked again after the wheel stops, so a cancelled stage throws instead of running
            // the finish sequence.
            token.ThrowIfCancellationRequested();

            await _popup.FinishAsync(isJackpotWon);
        }

        private Task<Slot263WheelOfFortunePopup> CreateScatterPopupAsync(CancellationToken token)
        {
            return _factory.CreateAndInitializeAsync<Slot263WheelOfFortunePopup>(token);
        }

        private IWheelController CreateWheelController(IList<double> coinPrizes)
        {
            _sectors = CreateSectors(coinPrizes);

            // The wheel's frame pulse drives the controller, and each AngleChanged is written back
            // to the wheel's transform angle.
            IFramePulse framePulse = _popup.Wheel.GetFramePulse();
            var detector = new RightDirectionSectorDetector();

            var wheelController = new WheelController(framePulse, _sectors, CreateStates(), detector);
            wheelController.AngleChanged += OnAngleChanged;

            return wheelController;
        }

        private void OnSectorChanged(IWheelSector sector)
        {
            _popup.PlayClickSound();
        }

        private void OnAngleChanged(float angle)
        {
            _popup.Wheel.TransformModel.Angle = angle;
        }

        private IReadOnlyList<IWheelSector> CreateSectors(IList<double> coinPrizes)
        {
            var builder = new RightCellWheelSectorBuilder();

            // One content object per distinct sector Value, so sectors with equal values share the
            // same content; e.g. values [10, 20, 10] give two contents.
            var contents =
                _sectorConfig
                    .GroupBy(i => i.Value)
                    .ToDictionary(k => k.Key, v => new WheelSectorContent(v.Key, 0));

            // Labels are written before the sectors are built, and prizes are matched to config
            // entries by position.
            FillSectors(_sectorConfig, coinPrizes);

            foreach (var sector in _sectorConfig)
            {
                // Sectors are added in config order, each with the same 1f value.
                builder.AddSector(1f, contents[sector.Value]);
            }

            return builder.Build();
        }

        public void FillSectors(IList<Slot263WheelSector> config, IList<double> prizes)
        {
            for (int i = 0; i < config.Count; i++)
            {
                // Prize i goes to node item_i, so prizes needs at least as many entries as the
                // config or the index throws.
                var text = _popup.Wheel.FindById<ContainerNode>($"item_{i}").FindById<AbstractTextRendererNode>("txt");
                // A null text node is skipped, leaving that sector without a label.
                if (text != null)
                {
                    text.TextRenderer.Text = prizes[i].ToShortenedStringEx();
                }
            }
        }

        private IReadOnlyList<IWheelState> CreateStates()
        {
            return new Slot263WheelOfFortuneStateBuilder().Build(_wheelConfig);
        }

        private void PopupOnOnClosed(Unit unit)
        {
            // Detaches itself first, so the handler runs at most once per popup.
            _popup.OnClosed -= PopupOnOnClosed;
            _controller?.Dispose();
        }
    }
}
