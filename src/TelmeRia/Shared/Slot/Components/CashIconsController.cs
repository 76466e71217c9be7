using System.Collections.Generic;
using System.Linq;
using Monosyne.Components;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using ReelsEngine;

namespace TelmeRia.Shared.Slot.Components
{
    /// <summary>
    /// Keeps one item per registered cash icon, with the price text nodes of its static and animated
    /// views, and shows every item's cash at the bet last given.
    /// </summary>
    public abstract class CashIconsController<TItem> : ICashIconsController<TItem> where TItem : CashIconItem
    {
        private readonly List<TItem> _icons = new List<TItem>();
        private double? _bet;

        public IEnumerable<TItem> Icons => _icons;

        /// <summary>
        /// Id of the text node that shows the price in an icon view.
        /// </summary>
        protected virtual string PriceTextName => "price_txt";

        protected virtual string PricePrefix => "$";

        public virtual void RegisterIcon(IIconModel iconModel, int iconId, double price)
        {
            var texts = new[] { iconModel.Icon(iconId, false), iconModel.Icon(iconId, true) }
                .Where(view => view != null)
                .Select(FindPriceText)
                .Where(text => text != null)
                .ToList();
            var item = CreateItem(iconModel, iconId, texts, price, PricePrefix);
            _icons.Add(item);
            if (_bet.HasValue)
                item.UpdateBet(_bet.Value);
        }

        public void UpdateBet(double bet)
        {
            _bet = bet;
            foreach (var icon in _icons)
                icon.UpdateBet(bet);
        }

        public void ApplyMultiplier(IList<int> icons, long bet, int multiplier)
        {
            foreach (var icon in _icons.Where(i => icons.Contains(i.IconId)))
                icon.ApplyMultiplier(bet, multiplier);
        }

        private GameComponent FindPriceText(GameComponent view)
        {
            return (view as AbstractNode)?.FindById<GameComponent>(PriceTextName)
                   ?? (view as SceneObject)?.FindById<GameComponent>(PriceTextName);
        }

        protected abstract TItem CreateItem(IIconModel iconModel, int iconId, IList<GameComponent> text, double price, string prefix);
    }
}
