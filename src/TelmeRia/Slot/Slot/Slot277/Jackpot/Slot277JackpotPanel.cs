/*
 * Three helpers for the top jackpot panel. The builder finds, for each jackpot item of the data
 * provider, the "jackpot_item_{id}" container and its "jp_txt" text node, then creates a panel
 * item and subscribes it at once. A panel item mirrors its jackpot's win amount into that text as
 * a comma-separated number. The screen posts state-machine events either to the whole panel or,
 * for win animations, to one of the "jackpot_item_win" nodes found by pattern.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot277.Jackpot
{
    public class Slot277JackpotPanelBuilder
    {
        private readonly IJackpotDataProvider _dataProvider;
        private readonly AbstractNode _topPanelScene;

        public Slot277JackpotPanelBuilder(IJackpotDataProvider dataProvider, AbstractNode topPanelScene)
        {
            _dataProvider = dataProvider;
            _topPanelScene = topPanelScene;
        }

        public IList<Slot277JackpotPanelItem> Build()
        {
            // The list is pre-sized to the item count, since one panel item is made per jackpot.
            var list = new List<Slot277JackpotPanelItem>(_dataProvider.Items.Count);

            foreach (var item in _dataProvider.Items)
            {
                // Example: a jackpot with Id 3 is bound to the node "jackpot_item_3".
                var view = _topPanelScene.FindById<ContainerNode>($"jackpot_item_{item.Id}");
                var text = view.FindById<AbstractTextRendererNode>("jp_txt");
                var itemComponent = new Slot277JackpotPanelItem(item, view, text);
                // Subscribed before being returned; callers must call Unsubscribe to detach it
                // from the jackpot.
                itemComponent.Subscribe();
                list.Add(itemComponent);
            }

            return list;
        }
    }

    public class Slot277JackpotPanelItem : IJackpotItemListener
    {
        private readonly ContainerNode _view;
        private readonly AbstractTextRendererNode _text;
        private readonly IJackpotItem _item;

        public int JackpotId => _item.Id;

        public Slot277JackpotPanelItem(IJackpotItem item, ContainerNode view, AbstractTextRendererNode text)
        {
            _item = item;
            _view = view;
            _text = text;
        }

        public void Subscribe()
        {
            _item.WinAmountChanged += OnWinAmountChanged;
            // Writes the current amount at once, so the text is correct before the first change
            // event.
            OnWinAmountChanged(_item.WinAmount);
        }

        private void OnWinAmountChanged(long winAmount)
        {
            _text.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }

        public void Unsubscribe()
        {
            _item.WinAmountChanged -= OnWinAmountChanged;
        }
    }

    public class Slot277JackpotPanelScreen
    {
        private readonly AbstractNode _topPanelScene;
        private readonly IReadOnlyList<AbstractNode> _topPanelElements;

        public Slot277JackpotPanelScreen(AbstractNode topPanelScene)
        {
            _topPanelScene = topPanelScene;
            // Elements are collected once, at construction, using the pattern with a start value
            // of 0.
            _topPanelElements = TelmeRia.Shared.Utils.FindAllByPattern<AbstractNode>(_topPanelScene, "jackpot_item_win_{0}", 0);
        }

        public void SetState(string state)
        {
            _topPanelScene.PostStateMachineEvent(state);
        }

        public void PlayWinAnimation(int jackpotId)
        {
            // jackpotId must be a valid index into the elements collected at construction.
            _topPanelElements[jackpotId].PostStateMachineEvent("anim");
        }
    }
}
