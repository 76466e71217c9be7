/*
 * Shows a single prize icon whose state machine state follows the prize's jackpot tier, with the
 * coin text set to the shortened prize value.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.UI
{
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Slots.Common.Utils;

    [SlotResource("slot/prize_grid/icehouse.object")]
    [NotUniquePerMoment(18)]
    class Slot278IcehouseUiControl : UiControl
    {
        private const string CoinTextId = "coin_txt";
        private ControlNode _root;
        private TextRendererNode _text;

        private readonly IDictionary<int, string> _jackpots = new Dictionary<int, string> {
            {0, "mini"},
            {1, "minor"},
            {2, "major"},
            {3, "mega"},
        };
        public Slot278IcehouseUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _root = (ControlNode)_sceneObject;
            _text = _root.FindById<TextRendererNode>(CoinTextId);
        }

        public void Show(PrizeGridItemData prize)
        {
            // Tiers 0 to 3 map to their names and negative tiers to "num". For example, Jackpot 2
            // posts "icon_major"; a tier above 3 is not in the dictionary and the lookup throws.
            var jp = prize.Jackpot >= 0 ? _jackpots[prize.Jackpot] : "num";
            _text.TextLineRenderer.Text = prize.Value.ToShortenedStringEx();
            _root.PostStateMachineEvent($"icon_{jp}");
        }

        public void Hide()
        {
            _root.PostStateMachineEvent("default");
        }

    }
}
