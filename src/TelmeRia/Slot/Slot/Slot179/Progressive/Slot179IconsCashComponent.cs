/*
 * Registers cash icon prices on the first icon model of a multi-engine machine. Each regular cash
 * icon is paired with the extra icon at the same index, so both get one price. That price is the
 * first prize in the pay table, or 0 when the icon has no entry. The bet is then set to 1, and the
 * per-update refresh does nothing.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.MultiEngine;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot179.Progressive
{
    class Slot179IconsCashComponent : CashIconsComponent
    {
        private readonly int[] _extraCashIconsIds;

        public Slot179IconsCashComponent(ICashIconsController iconsValueProvider, int[] cashIconsIds, int[] extraCashIconsIds) 
            : base(iconsValueProvider, cashIconsIds)
        {
            _extraCashIconsIds = extraCashIconsIds;
        }

        protected override void InitializeCashIcons()
        {
            IIconModel iconsModel = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiIconModels[0];
            
            for (var i = 0; i < CashIconIds.Count; i++)
            {
                var cashIconId = CashIconIds[i];

                var price = 0d;
                if (PayTable.TryGetValue(cashIconId, out PayTableItem value))
                {
                    price = value.Prizes.FirstOrDefault();
                }
                
                CashIconsController.RegisterIcon(iconsModel, cashIconId, price);
                // The extra array is indexed with the regular icon's index, so it needs at least
                // as many entries as CashIconIds.
                CashIconsController.RegisterIcon(iconsModel, _extraCashIconsIds[i], price);
            }

            CashIconsController.UpdateBet(1);
        }

        protected override void UpdateIcons() {}
    }
}
