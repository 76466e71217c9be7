/*
 * Cash-icon controller that registers every priced icon under two ids and creates
 * Slot178CashIconItem entries, with an empty price prefix.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Slot.Slot.Slot178.CashIcons;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot178
{
    public class Slot178IconsValueProvider :Slot178IconsValueProvider<CashIconItem>
    {
        public Slot178IconsValueProvider(int duplicateIconIndexInterval) : base(duplicateIconIndexInterval)
        {
        }   

        protected override CashIconItem CreateItem(IIconModel iconModel, int iconId, IList<GameComponent> text,
            double price, string prefix)
        {
            return new Slot178CashIconItem(iconId, text, price, prefix);
        }        
    }

    public abstract class Slot178IconsValueProvider<T> : CashIconsController<T> where T:CashIconItem
    {

        private readonly int _duplicateIconIndexInterval;

        /// <summary>
        /// The interval is fixed per instance and applies to every RegisterIcon call.
        /// </summary>
        protected Slot178IconsValueProvider(int duplicateIconIndexInterval)
        {
            _duplicateIconIndexInterval = duplicateIconIndexInterval;
        }
     

        protected override string PricePrefix => string.Empty;
      
        /// <summary>
        /// Each registration is repeated at iconId plus the constructor's interval; for example,
        /// interval 10 and id 4 register ids 4 and 14 with the same price.
        /// </summary>
        public override void RegisterIcon(IIconModel iconModel, int iconId, double price)
        {
            base.RegisterIcon(iconModel, iconId, price);
            base.RegisterIcon(iconModel, iconId + _duplicateIconIndexInterval, price);
        }
    }
  
}
