/*
 * Opens the auto-spin count panel on a long spin press. It closes the panel on acceleration,
 * touch, auto-spin start or resume. A regular spin press while the panel is open only closes it
 * and marks the message handled.
 */
using System;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using JetBrains.Annotations;
using Slots.Common;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Footer.AutoSpin
{
    [UsedImplicitly]
    public class AutoSpinPanelController : ListenerSlotComponent, 
        IListener<SpinPressed>,
        IListener<LongSpinPressed>,
        IListener<Accelerate>,
        IListener<Touch>,
        IListener<Start>,
        IListener<Resume>
    {
        private readonly AutoSpinPanelView _view;

        /// <summary>
        /// A null view throws at construction, so every handler can use _view without checks.
        /// </summary>
        public AutoSpinPanelController(AutoSpinPanelView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            _view = view;
        }

        public void Handle(LongSpinPressed message)
        {
            _view.Show();
        }

        public void Handle(Accelerate message)
        {
            _view.Hide();
        }

        public void Handle(Start message)
        {
            _view.Hide();
        }

        public void Handle(Resume message)
        {
            _view.Hide();
        }

        public void Handle(Touch message)
        {
            _view.Hide();
        }

        public void Handle(SpinPressed message)
        {
            // Handled is set only when the panel was open and this press closed it.
            if (!_view.Hidden)
            {
                _view.Hide();

                message.Handled = true;
            }
        }
    }
}
