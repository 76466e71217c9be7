/*
 * Relays the reel-spin state machine and pig win events to a sticky-icon processor and a counter
 * controller, for the first regular reel engine only. Subscribe hooks three state-machine signals.
 * Leaving the init-game state restores stuck icons, and both respin stop paths pre-stick them. Pig
 * win and price events feed the controller's counters and sounds. Initialize sets up the base,
 * then the processor and then the controller. Unload unsticks icons before the base unloads.
 */
using System.Linq;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot242;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins
{
    internal class Slot287StickyIconComponent :
        MultiEngineStickyIconComponent,
        IListener<Slot242Events.OnCopperPigWinUpdate>,
        IListener<Slot242Events.OnRedPigWinUpdate>,
        IListener<Slot242Events.OnPigPriceUpdate>
    {
        public Slot287StickyIconComponent(
            IResponseProvider<SpinResponse> spinResponse,
            Slot287StickyIconController controller,
            Slot287StickyIconProcessor processor,
            IGameStateMachine<SpinResponse> stm,
            IEventAggregator eventAggregator,
            Slot287CommonConfig slotConfig) : base(new[] { slotConfig.RegularEngineIndexes.First() })
        {
            _stm = stm;
            _processor = processor;
            _eventAggregator = eventAggregator;
            _spinResponse = spinResponse;
            _controller = controller;
        }

        public override void Subscribe()
        {
            // The base subscribes first; the three state-machine handlers attached here must match
            // the three detached in Unsubscribe.
            base.Subscribe();

            _stm.GetInitGame().Exited += InitGameOnExited;
            _stm.GetMakeRequestToStopRespins().Finished += OnMakeRequestToStopRespinsFinished;
            _stm.GetImmediatelyStopToStop().Triggered += OnImmediatelyStopToStopTriggered;

            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            if (_stm != null)
            {
                _stm.GetInitGame().Exited -= InitGameOnExited;
                _stm.GetMakeRequestToStopRespins().Finished -= OnMakeRequestToStopRespinsFinished;
                _stm.GetImmediatelyStopToStop().Triggered -= OnImmediatelyStopToStopTriggered;
            }

            // Tears down in reverse order: handlers are detached before the listener is removed,
            // and base.Unsubscribe runs last.
            _eventAggregator.RemoveListener(this);

            base.Unsubscribe();
        }

        private void InitGameOnExited()
        {
            // Icons are restored only if the response still has respins. A count of 2 on init exit
            // resumes the respin round; 0 skips the restore.
            if (_spinResponse.Current.ReSpinCount > 0)
            {
                _processor.RestoreStickedIcons();
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Runs after base.Initialize, which is where RotationReelEngines is read from, and
            // before processor.Initialize. The controller is initialized last.
            _processor.SetEngines(RotationReelEngines);
            _processor.Initialize();

            _controller.Initialize();
        }

        public void Handle(Slot242Events.OnCopperPigWinUpdate message)
        {
            // Copper pig wins go to the green pot counter.
            _controller.IncrementGreenPotWin(message.WinAmount);
        }

        public void Handle(Slot242Events.OnRedPigWinUpdate message)
        {
            // Red pig wins go to the black pot counter.
            _controller.IncrementBlackPotWin(message.WinAmount);
        }

        public void Handle(Slot242Events.OnPigPriceUpdate message)
        {
            _controller.PlayPriceUpdateSound();
        }

        private void OnMakeRequestToStopRespinsFinished()
        {
            // This stop path always pre-sticks, whereas the immediate-stop path first checks
            // ReSpinCount.
            PreStickIcons();
        }

        private void OnImmediatelyStopToStopTriggered(Monosyne.Events.Event obj)
        {
            if (_spinResponse.Current.ReSpinCount > 0)
            {
                PreStickIcons();
            }
        }

        public void PreStickIcons(int reel = -1)
        {
            // The -1 default is passed on unchanged; both handlers here call it without a reel.
            _processor.PreStickIcons(reel);
        }

        public override void Unload(LoadContext context)
        {
            // Stuck icons are released before the base unloads.
            _processor.UnStickIcons();
            base.Unload(context);
        }

        public override void Dispose()
        {
            // The processor is disposed before the base.
            _processor.Dispose();
            base.Dispose();
        }

        private readonly IEventAggregator _eventAggregator;
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly Slot287StickyIconProcessor _processor;
        private readonly Slot287StickyIconController _controller;
        private readonly IResponseProvider<SpinResponse> _spinResponse;
    }
}
