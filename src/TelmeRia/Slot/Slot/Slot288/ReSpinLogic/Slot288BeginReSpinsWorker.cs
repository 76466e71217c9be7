/*
 * Starts a re-spin round as a strictly sequential chain. First the win-lines action plays, then
 * the fallen-icons start animation, then the start popup is shown. Only after that does the slot
 * switch to re-spins, and the fallen-icons controller takes over. Each step is awaited before the
 * next begins.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.Helpers;
namespace TelmeRia.Slot.Slot.Slot288.ReSpinLogic
{
    public class Slot288BeginReSpinsWorker : IWorker
    {
        private readonly ISlotSwitcherController _switcher;
        private readonly Slot245FallenIconsStartAnimationProvider _startAnimationProvider;
        private readonly Slot245FallenIconsController _iconsController;
        private readonly IReSpinsPopupController _eventSender;
        private readonly ISlotActionProvider _winLinesActionProvider;
        private readonly IFramePulse _framePulse;
        
        public Slot288BeginReSpinsWorker(ISlotSwitcherController switcher,
            Slot245FallenIconsStartAnimationProvider startAnimationProvider,
            Slot245FallenIconsController iconsController,
            IReSpinsPopupController eventSender,
            ISlotActionProvider winLinesActionProvider,
            IFramePulse framePulse)
        {
            _switcher = switcher;
            _startAnimationProvider = startAnimationProvider;
            _iconsController = iconsController;
            _eventSender = eventSender;
            _winLinesActionProvider = winLinesActionProvider;
            _framePulse = framePulse;
        }
        public async Task DoWorkAsync(CancellationToken token)
        {
            await _framePulse.StartActionAsync(_winLinesActionProvider.GetAction(), token).WithCancellation(token);
            await _framePulse.StartActionAsync(_startAnimationProvider.GetAnimation(), token).WithCancellation(token);
            await _eventSender.ShowStartPopupAsync(token);
            // The switch comes after the popup, so re-spin mode starts only once the popup has
            // finished. The fallen-icons processing then runs in that mode, so moving the switch
            // would change what plays in which mode.
            _switcher.SwitchToReSpins();
            await _iconsController.ProcessAsync(token);
        }
    }
} 
