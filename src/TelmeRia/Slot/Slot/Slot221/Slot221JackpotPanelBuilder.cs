/*
 * Builds one panel item per jackpot item. For each item it finds, under the scene node
 * "slot_top_panel", the widget with id "jackpot_item_<id>" and that widget's "jp_txt" text node.
 * Each item is subscribed before it is returned, so the caller only has to add it to a panel.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221JackpotPanelBuilder : IJackpotPanelItemsBuilder<Slot221JackpotPanelItem>
    {
        private const string TopPanelName = "slot_top_panel";
        
        private readonly IJackpotDataProvider _dataProvider;
        private readonly GameComponent _slotScene;

        public Slot221JackpotPanelBuilder(IJackpotDataProvider dataProvider, GameComponent slotScene)
        {
            _dataProvider = dataProvider;
            _slotScene = slotScene;
        }
        
        public IList<Slot221JackpotPanelItem> Build()
        {
            // Capacity matches the item count, and the result keeps the data provider's item
            // order.
            var result = new List<Slot221JackpotPanelItem>(_dataProvider.Items.Count);
            
            var panel = _slotScene.FindById<AbstractNode>(TopPanelName);
            foreach (var jackpotItem in _dataProvider.Items)
            {
                var widget = panel.FindById<ControlNode>($"jackpot_item_{jackpotItem.Id}");
                var text = widget.FindById<AbstractTextRendererNode>("jp_txt");
                
                var panelItem = new Slot221JackpotPanelItem(jackpotItem, widget, text);
                panelItem.Subscribe();
                
                result.Add(panelItem);
            }

            return result;
        }
    }
}
