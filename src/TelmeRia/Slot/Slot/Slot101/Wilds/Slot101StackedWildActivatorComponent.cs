/*
 * Watches the reel engine for reel stops and, when every visible cell of a stopped reel is one of
 * the configured stacked icons, plays that reel's stacked-wild cascade on the scene's frame pulse.
 * Load must run before Initialize, because Initialize reads the reel engine from the stored load
 * context. Initialize attaches both engine handlers and makes one activator slot per reel.
 * Acceleration stops and clears every running slot, and Unsubscribe detaches both handlers.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot101.Wilds
{
    internal class Slot101StackedWildActivatorComponent : SlotComponent
    {
        private readonly List<int> _stackedIcons;
        private readonly Slot101StackedWildActivator _wildActivator;
        private LoadContext _loadContext;
        private ActionActivator[] _activators;
        private ReelEngine _reelEngine;

        public Slot101StackedWildActivatorComponent(IStackedIconsSlotParams parameters, Slot101StackedWildActivator wildActivator)
        {
            // Only icon indexes are kept and the sizes are dropped, so the stack check compares
            // plain cell values.
            _stackedIcons = parameters.StackedIcons.Select(x => x.IconIndex).ToList();
            _wildActivator = wildActivator;
        }

        public override void Load(LoadContext context)
        {
            _loadContext = context;
            _wildActivator.Load(context.Scene);
        }

        public override void Initialize()
        {
            _reelEngine = _loadContext.ReelsGame.ReelEngine;
            _reelEngine.ReelStoped += OnReelStopped;
            _reelEngine.SlotsAccelerated += OnSlotsAccelerated;
            _wildActivator.Initialize(_reelEngine);

            // Indexed by reel number; each slot holds that reel's running cascade or null.
            _activators = new ActionActivator[_reelEngine.ReelConfig.ReelCount];
        }

        /// <summary>
        /// Accelerating cancels every running cascade and its sound. Cleared slots let a later stop
        /// start a new one.
        /// </summary>
        private void OnSlotsAccelerated()
        {
            for (int i = 0; i < _activators.Length; i++)
            {
                if (_activators[i] != null)
                {
                    _activators[i].Stop();
                    _wildActivator.StopSound();
                    _activators[i] = null;
                }
            }
        }

        private void OnReelStopped(int reel)
        {
            // This triggers only when all visible cells of the stopped reel are stacked icons.
            var isStack = GameStateMachine.Stop.CurrentResponse.ViewReels[reel].All(x => _stackedIcons.Contains(x));
            if (isStack)
            {
                var action = _wildActivator.Activate(reel);
                // The slot keeps the running activator reachable so acceleration can stop it.
                _activators[reel] = new ActionActivator(_loadContext.Scene.GetFramePulse(), action);
                _activators[reel].Start();
            }
        }

        public override void Unsubscribe()
        {
            // Unsubscribe can run before Initialize has set the engine, and then there is nothing
            // to detach.
            if (_reelEngine != null)
            {
                _reelEngine.ReelStoped -= OnReelStopped;
                _reelEngine.SlotsAccelerated -= OnSlotsAccelerated;
            }
        }
    }
}
