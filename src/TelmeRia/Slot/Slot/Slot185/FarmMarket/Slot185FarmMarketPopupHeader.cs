/*
 * Keeps the popup header's three vegetable counters. Each text node is found by id and set to 0 on
 * creation, and SetItemQuantity later writes a new count.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
    public class Slot185FarmMarketPopupHeader
    {
        private Dictionary<FarmCurrencyType, AbstractTextRendererNode> _components;

        public Slot185FarmMarketPopupHeader(ControlNode header)
        {
            InitItems(header);
        }

        private void InitItems(ControlNode header)
        {
            // Only Eggplant, Corn and Tomato have counters; other currency types, such as Drop,
            // have no entry here.
            _components = new Dictionary<FarmCurrencyType, AbstractTextRendererNode>
            {
                {FarmCurrencyType.Eggplant, LoadAndInit(header, "num_eggplant", 0)},
                {FarmCurrencyType.Corn, LoadAndInit(header, "num_corn", 0)},
                {FarmCurrencyType.Tomato, LoadAndInit(header, "num_tomato", 0)}
            };
        }

        private AbstractTextRendererNode LoadAndInit(ControlNode header, string sceneObjectName, int initialValue)
        {
            var cardText = header.FindById<AbstractTextRendererNode>(sceneObjectName);
            cardText.TextRenderer.Text = initialValue.ToString();
            return cardText;
        }

        public void SetItemQuantity(FarmCurrencyType type, int quantity)
        {
            // Types without a counter are ignored, so the whole currency list can be passed in
            // without filtering.
            if (_components.ContainsKey(type))
            {
                _components[type].TextRenderer.Text = quantity.ToString();
            }
        }
    }
}
