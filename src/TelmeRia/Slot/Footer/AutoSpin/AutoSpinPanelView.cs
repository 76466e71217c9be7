/*
 * Binds the five auto-spin count buttons of the footer, labeling them 10, 25, 50, 100 and 200 and
 * making each send an auto-spin Start message with its count. Show and Hide toggle the footer's
 * spins panel, announce the change with AutoSpinPanelShowEvent and keep Hidden in step.
 */
using System;
using System.Globalization;
using TelmeRia.Slot.Events.AutoSpinEvents;
using JetBrains.Annotations;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Events;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Footer.AutoSpin
{
    [UsedImplicitly]
    public class AutoSpinPanelView
    {
        public const string AutoSpinsCountButtonIdFormat = "SpinsVal{0}Btn";

        /// <summary>
        /// Starts true once the buttons are bound; the controller reads it to decide whether a spin
        /// press only closes the panel.
        /// </summary>
        public bool Hidden { get; private set; }

        private readonly ISlotFooter _slotFooter;
        private readonly IEventAggregator _eventAggregator;

        public AutoSpinPanelView(ISlotFooter slotFooter, IEventAggregator eventAggregator)
        {
            if (slotFooter == null)
                throw new ArgumentNullException("slotFooter");

            _slotFooter = slotFooter;
            _eventAggregator = eventAggregator;

            // The first argument picks the footer slot, and the second is the count that slot
            // shows and sends.
            SubscribeAutoSpinButton(0, 10);
            SubscribeAutoSpinButton(1, 25);
            SubscribeAutoSpinButton(2, 50);
            SubscribeAutoSpinButton(3, 100);
            SubscribeAutoSpinButton(4, 200);

            Hidden = true;
        }

        public void Show()
        {
            // The show event is sent before the panel opens, while Hide sends its event after the
            // panel closes.
            _eventAggregator.SendMessageAsync(new AutoSpinPanelShowEvent(true));

            _slotFooter.SpinsPanel_ShowPanel();

            Hidden = false;
        }

        public void Hide()
        {
            _slotFooter.SpinsPanel_HidePanel();

            _eventAggregator.SendMessageAsync(new AutoSpinPanelShowEvent(false));

            Hidden = true;
        }

        /// <summary>
        /// Each lambda captures its own spinsCount, so for example index 3 sends Start(100) when
        /// clicked. Labels use the invariant culture, so the digits do not depend on the device
        /// locale. An index outside 0 to 4 binds nothing.
        /// </summary>
        private void SubscribeAutoSpinButton(int index, int spinsCount)
        {
            switch (index)
            {
                case 0:
                    _slotFooter.SpinsVal0Button.Clicked += () => _eventAggregator.SendMessageAsync(new Events.AutoSpinEvents.Start(spinsCount));
                    _slotFooter.SpinsText0.TextRenderer.Text = spinsCount.ToString(CultureInfo.InvariantCulture);
                    break;
                case 1:
                    _slotFooter.SpinsVal1Button.Clicked += () => _eventAggregator.SendMessageAsync(new Events.AutoSpinEvents.Start(spinsCount));
                    _slotFooter.SpinsText1.TextRenderer.Text = spinsCount.ToString(CultureInfo.InvariantCulture);
                    break;
                case 2:
                    _slotFooter.SpinsVal2Button.Clicked += () => _eventAggregator.SendMessageAsync(new Events.AutoSpinEvents.Start(spinsCount));
                    _slotFooter.SpinsText2.TextRenderer.Text = spinsCount.ToString(CultureInfo.InvariantCulture);
                    break;
                case 3:
                    _slotFooter.SpinsVal3Button.Clicked += () => _eventAggregator.SendMessageAsync(new Events.AutoSpinEvents.Start(spinsCount));
                    _slotFooter.SpinsText3.TextRenderer.Text = spinsCount.ToString(CultureInfo.InvariantCulture);
                    break;
                case 4:
                    _slotFooter.SpinsVal4Button.Clicked += () => _eventAggregator.SendMessageAsync(new Events.AutoSpinEvents.Start(spinsCount));
                    _slotFooter.SpinsText4.TextRenderer.Text = spinsCount.ToString(CultureInfo.InvariantCulture);
                    break;
            }
        }
    }
}
