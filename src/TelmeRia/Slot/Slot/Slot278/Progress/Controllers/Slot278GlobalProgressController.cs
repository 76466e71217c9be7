/*
 * Drives the super bonus progress bar in the slot scene. It implements IProgress from the shared
 * ProgressAccumulator namespace by forwarding value and size to a UI control, and it dims that
 * control in response to free spin, recovery and respin events. The UI control is created lazily
 * from the scene node "super_bonus" on first use, so the scene must already be loaded by the first
 * call or event. The controller subscribes to the event aggregator in its constructor and
 * unsubscribes in Dispose.
 */
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot278.Progress.Data;
using Monosyne.Scene.V3;
using Slots.Common;
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Events;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot278.Progress.Controllers
{
    public class Slot278GlobalProgressController : Shared.Slot.Components.ProgressAccumulator.IProgress<Slot278GlobalProgressData>,
        IListener<Started>,
        IListener<Ended>,
        IListener<Recovery>,
        IListener<RespinEvents.Start>,
        IListener<RespinEvents.End>,
        IDisposable
    {
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Lazy defers the scene lookup past construction. The first access from any method or
        /// event handler performs the lookup, and later accesses reuse the same control.
        /// </summary>
        private readonly Lazy<Slot278GlobalProgressUiControl> _progress;
        
        public Slot278GlobalProgressController(
            ISlotSceneProvider sceneProvider,
            IEventAggregator eventAggregator)
        {
            _sceneProvider = sceneProvider;
            _eventAggregator = eventAggregator;

            _progress = new Lazy<Slot278GlobalProgressUiControl>(CreateProgress);

            _eventAggregator.AddListener(this);
        }

        private Slot278GlobalProgressUiControl CreateProgress()
        {
            var uiProgressNode = _sceneProvider.SlotScene.FindById<ControlNode>("super_bonus");

            return new Slot278GlobalProgressUiControl(uiProgressNode);
        }
        
        public void SetProgress(Slot278GlobalProgressData data)
        {
            _progress.Value.SetProgress(data.Value, data.Size);
        }

        /// <summary>
        /// Runs synchronously and returns a completed task. The token is not consulted here, unlike
        /// HighlightProgressAsync, which passes it on.
        /// </summary>
        public Task SetProgressAsync(Slot278GlobalProgressData data, CancellationToken token)
        {
            _progress.Value.SetProgress(data.Value, data.Size);

            return Task.CompletedTask;
        }

        public Task HighlightProgressAsync(CancellationToken token)
        {
            return _progress.Value.HighlightAsync(token);
        }

        public void SetProgressEnabled(bool value)
        {
            _progress.Value.SetProgressTextEnabled(value);
        }
        /// <summary>
        /// Dimming is a plain on/off flag with no count. Started, Recovery and respin Start dim the
        /// control, while Ended and respin End undim it, so whichever of these events arrives last
        /// decides the state.
        /// </summary>
        public void Handle(Started message)
        {
            _progress.Value.SetDimmed(true);
        }

        public void Handle(Ended message)
        {
            _progress.Value.SetDimmed(false);
        }

        public void Handle(Recovery message)
        {
            _progress.Value.SetDimmed(true);
        }

        /// <summary>
        /// Undoes the subscription made in the constructor, so the aggregator stops delivering
        /// events to this controller.
        /// </summary>
        public void Dispose()
        {
            _eventAggregator.RemoveListener(this);
        }

        public void Handle(RespinEvents.Start message)
        {
            _progress.Value.SetDimmed(true);   
        }

        public void Handle(RespinEvents.End message)
        {
            _progress.Value.SetDimmed(false);   
        }
    }
}
