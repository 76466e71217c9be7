/*
 * Scales every cached icon horizontally to zero, or back to full width, when a collapse-icons
 * event arrives. The icons are looked up once at initialization. Each event builds one scale
 * action per icon and runs them together on an activator driven by the game's frame pulse. The
 * activator is stopped on deinitialize.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon.Slot144;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Slots.Common.Utils.AnimatePropertyActions;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot144
{
    internal class Slot144CollapseIconsComponent : ListenerSlotComponent, IListener<SlotEvents.CollapseIconsEvent>
    {
        private readonly List<GameComponent> _allIcons = new List<GameComponent>();
    
        private ActionActivator _collapseIconActivator;

        public override void Initialize()
        {
            base.Initialize();
            // Handle starts this activator, so it must exist before any collapse event is handled.
            _collapseIconActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            InitAllIcons();

        }

        private void InitAllIcons()
        {
            // Probes icon ids 0 to 29 in their non-animated form on reel 0. Ids for which the
            // model returns null are skipped, so the list holds only icons that exist.
            for (int i = 0; i < 30; i++)
            {
                var icon = MachineEnvironment.IconModel.Icon(i, false, 0);
                if (icon == null) continue;
                _allIcons.Add(icon);
            }
        }
        
        /// <summary>
        /// Shrinks the X scale from 1 to 0 while Y stays at 1, so the icon narrows to a vertical
        /// line. The expand action below is the exact reverse.
        /// </summary>
        private AbstractIntervalAction GetCollapseAction(GameComponent icon, float duration) => new ScaleAction(icon, duration,
            new Vector2D(1f, 1f), new Vector2D(0f, 1f));
        
        private AbstractIntervalAction GetExpandAction(GameComponent icon, float duration) => new ScaleAction(icon, duration,
            new Vector2D(0f, 1f), new Vector2D(1f, 1f));
        
        public void Handle(SlotEvents.CollapseIconsEvent message)
        {
            // After cancellation the event is ignored and the icons keep whatever scale they
            // currently have.
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested) return;

            var actions = new List<AbstractIntervalAction>();
            foreach (var icon in _allIcons)
            {
                if(message.Hide) actions.Add(GetCollapseAction(icon, message.Duration));
                else actions.Add(GetExpandAction(icon, message.Duration));
            }

            // Every icon uses the message's single duration, so the parallel group finishes when
            // all icons finish together.
            _collapseIconActivator.Action = new ParallelInterval(actions);
            _collapseIconActivator.Start();
        }

        public override void Deinitialize()
        {
            base.Deinitialize();
            // Null-conditional because the activator exists only after Initialize has run.
            _collapseIconActivator?.Stop();
        }
    }
}
