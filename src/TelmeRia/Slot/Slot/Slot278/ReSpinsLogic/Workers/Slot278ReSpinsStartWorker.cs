/*
 * Enters the re-spin round with its animations. The setup steps run synchronously and in order:
 * footer, Start event, background, average bet, jackpot refresh and then the switch. Only after
 * that are the three animations started together. The caller's await ends when the icon move, the
 * reel show and the companion reaction have all finished.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Threading;
    using System.Threading.Tasks;
    using Background;
    using Companion;
    using Controllers;
    using Events.RespinEvents;
    using Shared.Slot.AverageBet;
    using Shared.Slot.Components.Jackpot;
    using Slots.Common;
    using Shared.Slot.WorkersInfra.Workers;
    using MultiEngine.SlotSwitch;
    using TelmeRia.Slot.Footer;

    /// <summary>
    /// Enters the re-spin round and runs the icon move, reel show and companion reaction at the
    /// same time.
    /// </summary>
    public class Slot278ReSpinsStartWorker : IWorker
    {
        /// <summary>
        /// Same mode id as the recovery worker, so both entry paths switch into mode 1.
        /// </summary>
        private const int ReSpinModeId = 1;
        private readonly Slot278IconsMoveController _controller;
        private readonly ISlot278CompanionController _companionController;
        private readonly IAverageBetController _averageBetController;
        private readonly IJackpotDataProvider _jackpotDataProvider;
        private readonly Slot278BackgroundController _background;
        private readonly Slot278RespinReelsController _reels;
        private readonly IEventPublisher _eventPublisher;
        private readonly ISlotSwitcher _switcher;
        private readonly ISpinStopFooter _footer;

        public Slot278ReSpinsStartWorker(
            Slot278BackgroundController background,
            Slot278RespinReelsController reels,
            ISlotSwitcher switcher,
            ISpinStopFooter footer,
            Slot278IconsMoveController controller,
            ISlot278CompanionController companionController,
            IEventPublisher eventPublisher,
            IAverageBetController averageBetController,
            IJackpotDataProvider jackpotDataProvider)
        {
            _background = background;
            _controller = controller;
            _eventPublisher = eventPublisher;
            _companionController = companionController;
            _averageBetController = averageBetController;
            _jackpotDataProvider = jackpotDataProvider;
            _switcher = switcher;
            _footer = footer;
            _reels = reels;
        }
        
        /// <summary>
        /// The method is not async, so an exception in one of the setup steps is thrown straight
        /// from the call and is not wrapped in the returned task.
        /// </summary>
        public Task DoWorkAsync(CancellationToken token)
        {
            // Footer, background, average bet and jackpot data are set up before the switch, so
            // the switched reels appear in re-spin state.
            _footer.ToBusySpin();
            _eventPublisher.SendMessage<Start>();
            _background.ShowRespinBackground();
            _averageBetController.SetAverageBet();
            // Jackpot data is refreshed only on this path. The recovery worker does not call
            // Update.
            _jackpotDataProvider.Update();
            _switcher.Switch(ReSpinModeId);
            // The three methods are called in order and all receive the same token. Their tasks
            // then run concurrently. WhenAll completes only when all three are done, and any fault
            // surfaces when the result is awaited.
            return Task.WhenAll(
                _controller.MoveIconsAsync(token),
                _reels.ShowAsync(token),
                _companionController.ReactToReelsAsync(token));
        }
    }
}
