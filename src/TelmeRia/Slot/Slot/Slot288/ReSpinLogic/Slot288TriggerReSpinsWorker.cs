/*
 * Handles the reel stop that triggers re-spins. The current and previous spin responses go to the
 * landing animators, and then the stop action runs through the frame pulse. The task from the
 * frame pulse is what callers await. ProcessResponse runs synchronously, before the stop action is
 * even started.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using System.Collections.Generic;
using Slots.Common.Utils;
using System.Linq;
using Monosyne.Ext;
using Core.Utils;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot288.ReSpinLogic
{
    public class Slot288TriggerReSpinsWorker : IWorker
    {
        private readonly ISlotSwitcherController _switcher;
        private readonly Slot245FallenIconsStartAnimationProvider _startAnimationProvider;
        private readonly IReSpinsPopupController _eventSender;
        private readonly Slot245FallenIconsController _iconsController;
        private readonly IFramePulse _framePulse;
        private readonly ISlotActionProvider _stopActionProvider;
        private readonly ISlotActionProvider _winLinesActionProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IList<ILandingAnimator> _landingAnimators;

        /// <summary>
        /// stopActionProvider and winLinesActionProvider share the same type, so whoever builds
        /// this worker must pass them in this order. Swapping them would run the win-lines action
        /// at the reel stop.
        /// </summary>
        public Slot288TriggerReSpinsWorker(ISlotSwitcherController switcher,
            Slot245FallenIconsStartAnimationProvider startAnimationProvider,
            IReSpinsPopupController eventSender,
            Slot245FallenIconsController iconsController,
            ISlotActionProvider stopActionProvider,
            ISlotActionProvider winLinesActionProvider,
            IFramePulse framePulse,
            IResponseProvider<SpinResponse> responseProvider,
            IList<ILandingAnimator> landingAnimators)
        {
            _switcher = switcher;
            _startAnimationProvider = startAnimationProvider;
            _eventSender = eventSender;
            _iconsController = iconsController;
            _framePulse = framePulse;
            _stopActionProvider = stopActionProvider;
            _winLinesActionProvider = winLinesActionProvider;
            _responseProvider = responseProvider;
            _landingAnimators = landingAnimators;
        }

        /// <summary>
        /// The method is not marked async and returns the frame-pulse task directly. An exception
        /// from ProcessResponse is therefore thrown from this call itself, not carried inside the
        /// returned task.
        /// </summary>
        public Task DoWorkAsync(CancellationToken token)
        {
            BaseLandingAnimator.ProcessResponse(_responseProvider.Current, _responseProvider.Previous, _landingAnimators);
            return _framePulse.StartActionAsync(_stopActionProvider.GetAction(), token).WithCancellation(token);
        }
    }
}
