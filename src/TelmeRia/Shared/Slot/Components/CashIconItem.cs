using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Components
{
    /// <summary>
    /// One cash icon: its price (a multiple of the bet) and the text nodes of its views that show the
    /// cash it pays at the current bet, after the prefix.
    /// </summary>
    public class CashIconItem
    {
        private readonly IList<GameComponent> _texts;

        public int IconId { get; }

        public double Price { get; }

        protected string Prefix { get; }

        /// <summary>
        /// The cash shown now: the total price at the last bet, times the last multiplier applied.
        /// </summary>
        public long TotalWin { get; private set; }

        public CashIconItem(int iconId, IList<GameComponent> texts, double price, string prefix)
        {
            IconId = iconId;
            _texts = texts;
            Price = price;
            Prefix = prefix;
        }

        public void UpdateBet(double bet)
        {
            Show((long)GetTotalPrice(bet));
        }

        public void ApplyMultiplier(long bet, int multiplier)
        {
            Show((long)GetTotalPrice(bet) * multiplier);
        }

        protected virtual double GetTotalPrice(double bet)
        {
            return Price * bet;
        }

        protected virtual string Format(long value)
        {
            return Prefix + value.ToCommaSeparatedString();
        }

        private void Show(long value)
        {
            TotalWin = value;
            var text = Format(value);
            foreach (var node in _texts)
            {
                if (node is AbstractNode abstractNode)
                    Monosyne.Ext.Utils.TextHelpers.ChangeText(abstractNode, text);
                else if (node is SceneObject sceneObject)
                    Monosyne.Ext.Utils.TextHelpers.ChangeText(sceneObject, text);
            }
        }
    }
}
