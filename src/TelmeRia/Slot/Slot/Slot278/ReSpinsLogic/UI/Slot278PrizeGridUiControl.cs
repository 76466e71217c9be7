/*
 * Drives the respin prize grid scene, where each cell is a node named item_N holding a coin text
 * and a state machine. Set, WinAsync and ShowAppear all use the prize's Position as an index into
 * the cells and derive the state name from its jackpot tier.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.UI
{
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using TelmeRia.Shared;
using Slots.Common.Utils;
using System.Threading;

    [SlotResource("slot/prize_grid/scene.object")]
    [NotUniquePerMoment(3)]
    public class Slot278PrizeGridUiControl : UiControl
    {
        private const string CoinTextId = "coin_txt";
        private IList<ControlNode> _items;
        private List<TextRendererNode> _texts;

        private readonly IDictionary<int, string> _jackpots = new Dictionary<int, string> {
            {0, "mini"},
            {1, "minor"},
            {2, "major"},
            {3, "mega"},
        };
        public Slot278PrizeGridUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            // Cells are collected by the item_{0} pattern starting at 0, and _texts is filled in
            // the same order, so both lists share one index per cell.
            _items = ((GameComponent) _sceneObject).FindAllByPattern<ControlNode>("item_{0}", 0);
            _texts = new List<TextRendererNode>();
            foreach (var item in _items)
            {
                _texts.Add(item.FindById<TextRendererNode>(CoinTextId));
            }
        }

        public ContainerNode GetItem(int index)
        {
            // Returns the cell's first child, which controllers use as a parent or target for
            // moving icons; it is null if that child is not a ContainerNode.
            return _items[index].Children[0] as ContainerNode;
        }

        public Task ShowAsync(CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync("show", token);
        }

        public void Restore()
        {
            ((GameComponent)_sceneObject).PostStateMachineEvent("static");
        }

        public void Set(PrizeGridItemData item)
        {
            _texts[item.Position].TextLineRenderer.Text = item.Value.ToShortenedStringEx();
            _items[item.Position].PostStateMachineEvent(GetState(item));
        }

        public Task WinAsync(PrizeGridItemData newItem, CancellationToken token)
        {
            // For example, Jackpot 1 gives "minor_win" and a negative tier gives "num_win"; the
            // text is updated before the awaited state change starts.
            var state = GetState(newItem) + "_win";
            _texts[newItem.Position].TextLineRenderer.Text = newItem.Value.ToShortenedStringEx();
            return _items[newItem.Position].PostStateMachineEventAsync(state, token);
        }

        public void ShowAppear(PrizeGridItemData item)
        {
            // For example, Jackpot 3 posts "mega_landing"; unlike Set, the coin text is left as it
            // was.
            _items[item.Position].PostStateMachineEvent($"{GetState(item)}_landing");
        }
        private string GetState(PrizeGridItemData item)
        {
            // Tiers 0 to 3 map to names and negatives to "num"; any other tier makes the
            // dictionary lookup throw.
            return item.Jackpot >= 0 ? _jackpots[item.Jackpot] : "num";
        }

        public void Hide()
        {
            ((GameComponent)_sceneObject).PostStateMachineEvent("default");
        }

    }
}
