/*
 * Handles a fallen-icons iteration that carries a lock-it-link prize by running the wheel popup
 * and then paying out the jackpot. The steps run strictly in order: wheel start message, popup,
 * wheel end message, jackpot won event and its completion, panel win display, and finally the
 * footer total animation.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.Events.Jackpot;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot288.Wheel
{
    public class Slot288WheelIterationProcessor : ISlot245FallenIconsIterationProcessor
    {
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly IFooterFreeSpinsTotalWinController _animationController;
        private readonly IJackpotPanel<Slot221JackpotPanelItem> _jackpotPanel;
        private readonly IEventAggregator _eventAggregator;

        public Slot288WheelIterationProcessor(IMachineOpenPopupManager machineOpenPopupManager,
            IFooterFreeSpinsTotalWinController animationController, 
            IJackpotPanel<Slot221JackpotPanelItem> jackpotPanel,
            IEventAggregator eventAggregator)
        {
            _machineOpenPopupManager = machineOpenPopupManager;
            _animationController = animationController;
            _jackpotPanel = jackpotPanel;
            _eventAggregator = eventAggregator;
        }

        public async Task ProcessAsync(Slot245.FallenIcons.Slot245FallenIconsItemModel iteration, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // Iterations whose LockItLink equals Empty produce no wheel and no win.
            if (iteration.LockItLink != Slot245.LockItLink.Slot245LockItLinkModel.Empty)
            {
                _eventAggregator.SendMessage(new Slot288WheelEvents.Start());
                // Resumes once the wheel controller completes with Unit.
                await _machineOpenPopupManager.OpenPopupAsync<Slot288WheelController, Slot245.LockItLink.Slot245LockItLinkModel, Unit>(
                    iteration.LockItLink, token, isUnique: true);
                _eventAggregator.SendMessage(new Slot288WheelEvents.End());
                
                var winItem = iteration.LockItLink.WonPrize;
                var wonJackpotEvent = new JackpotEvents.Won(winItem.JackpotItem, winItem.JackpotMultiplier.Multiplier);
                
                _eventAggregator.SendMessage(wonJackpotEvent);

                // Holds the flow until the won event's task finishes, before the panel shows the
                // win.
                await wonJackpotEvent.Task;
                
                // Checked again because the awaited event task takes no token.
                token.ThrowIfCancellationRequested();

                await _jackpotPanel.GetItem(i => i.JackpotId == winItem.JackpotId).ShowWinAsync(token);
                
                // Animates the footer toward the summed total; for example, a current 500 plus a
                // prize TotalWin of 200 targets 700.
                _animationController.StartDigitAnimation(_animationController.CurrentTotalWin + winItem.TotalWin);
            }
        }
    }
}
