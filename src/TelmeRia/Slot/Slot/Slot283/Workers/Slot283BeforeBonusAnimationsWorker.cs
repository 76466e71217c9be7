/*
 * Runs the before-bonus animation: it loads the sticky diamond objects, plays their fly animation
 * on the frame pulse, resets them if cancelled, and then reports a zero win.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot283.Animations;
using TelmeRia.Slot.Slot.Slot283.Bonus;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.Helpers;
using SlotEvents = TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.Slot.Slot283.Workers
{
    public class Slot283BeforeBonusAnimationsWorker : IWorker
    {
        private readonly Slot283DiamondObjectLoader _objectLoader;
        private readonly IEventAggregator _eventAggregator;
        private readonly Slot283BeforeBonusAnimationController _animationController;
        private readonly Monosyne.IFramePulse _framePulse;

        public Slot283BeforeBonusAnimationsWorker(
            Slot283DiamondObjectLoader objectLoader,
            IEventAggregator eventAggregator,
            Slot283BeforeBonusAnimationController animationController,
            Monosyne.IFramePulse framePulse)
        {
            _objectLoader = objectLoader;
            _eventAggregator = eventAggregator;
            _animationController = animationController;
            _framePulse = framePulse;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // WithCancellation lets the token end the wait for the loader, and the objects it
            // returns feed the fly animation.
            var list = await _objectLoader.LoadStickyObjectsAsync<Slot283DiamondObjectUiControl>().WithCancellation(token);
            var action = _animationController.GetStartFlyAnimation(list);
            await _framePulse.StartActionSafeAsync(action, token);
            // After a cancelled run, the objects are reset so that a half-finished fly animation
            // is not left on screen.
            if (token.IsCancellationRequested)
            {
                _animationController.ResetObjects();
            }
            // The zero win message is sent whether or not the animation was cancelled.
            _eventAggregator.SendMessage(new SlotEvents.Win(0L, 0d));
        }
    }
}
