/*
 * Creates one panel item per jackpot. It finds the jackpot_panel node in the slot scene, then each
 * jackpot_{Id} child and its jp_txt text node. Each item is subscribed before it is returned, so
 * its text already shows the current win amount and follows later changes. FindById results are
 * used without checks, so every node has to exist in the scene.
 */
using Monosyne.Components;
using System.Collections.Generic;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Slot.Components.Jackpot;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class Slot253JackpotPanelBuilder : IJackpotPanelItemsBuilder<Slot253JackpotPanelItem>
    {
        private readonly IJackpotDataProvider _dataProvider;
        private readonly GameComponent _slotScene;

        public Slot253JackpotPanelBuilder(IJackpotDataProvider dataProvider, GameComponent slotScene)
        {
            _slotScene = slotScene;
            _dataProvider = dataProvider;
        }

        public IList<Slot253JackpotPanelItem> Build()
        {
            // The list is sized to the item count and keeps the data provider's order.
            var result = new List<Slot253JackpotPanelItem>(_dataProvider.Items.Count);
            var panelNode = _slotScene.FindById<AbstractNode>("jackpot_panel");
            foreach (var item in _dataProvider.Items)
            {
                var view = panelNode.FindById<ControlNode>($"jackpot_{item.Id}");
                var text = view.FindById<AbstractTextRendererNode>("jp_txt");
                var panelItem = new Slot253JackpotPanelItem(item, view, text);
                panelItem.Subscribe();
                result.Add(panelItem);
            }
            return result;
        }
    }
}
