/*
 * Footer that adds to the inherited spin and stop controls an ordered list of line-selection
 * buttons. It drives each button's state machine to show whether its line is selected, selectable
 * or locked.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Components;
using Slots.Common;
using Slots.Common.Utils;
using Slots.Common.Network.ApiRequests;
using Slots.Common.API.Model.Machine;
using Newtonsoft.Json.Linq;
using Slots.Common.SlotUi.Footer;
using MinigameEngine.Infrastructure;

namespace TelmeRia.Slot.Slot.Slot4
{
    public class CleopatraFooter : SpinStopFooter
    {
        private readonly List<WidgetNode> _lineButtons = new List<WidgetNode>();

        public CleopatraFooter(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {
        }

        /// <summary>
        /// Buttons must be registered in display order, because UpdateLineButtons treats position i
        /// as line i + 1. Each button is also added to the inherited control list.
        /// </summary>
        public void RegisterLineButton(WidgetNode lineBtn)
        {
            _lineButtons.Add(lineBtn);
            _controls.Add(lineBtn);
        }

        /// <summary>
        /// Selection is checked before availability, so a button below selectedLinesCount shows
        /// up_1 even past the available count. Example: with 3 selected, 5 available and 7 buttons,
        /// buttons 0–2 get up_1, 3–4 get up_2 and 5–6 get lock. Every branch leaves the button
        /// enabled.
        /// </summary>
        public void UpdateLineButtons(int selectedLinesCount, int avalableLinesCount)
        {
            for (int i = 0; i < _lineButtons.Count; i++)
            {
                if (i < selectedLinesCount)
                {
                    _lineButtons[i].PostStateMachineEvent("up_1");
                    _lineButtons[i].Disabled = false;
                }
                else if (i >= avalableLinesCount)
                {
                    _lineButtons[i].PostStateMachineEvent("lock");
                    _lineButtons[i].Disabled = false;
                }
                else
                {
                    _lineButtons[i].PostStateMachineEvent("up_2");
                    _lineButtons[i].Disabled = false;
                }
            }
        }
    }
}
