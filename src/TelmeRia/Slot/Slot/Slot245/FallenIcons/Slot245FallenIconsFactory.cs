/*
 * Builds a fallen icon UI control for one reel position and fills it from config and cash icon
 * data. The shared UI factory creates and initializes the control asynchronously. The drawable
 * index then drives all three settings: whether the icon is special, the prize type from the state
 * whose id list contains the index, and the prize value from the matching cash icon's total win.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public class Slot245FallenIconsFactory
    {
        #region Fields

        /// <summary>
        /// Holds the special icon ids and the lists of drawable indexes keyed by prize type.
        /// </summary>
        private readonly ISlot245FallenIconsConfig _config;
        private readonly SlotUiControlFactory _factory;
        private readonly ICashIconsController<CashIconItem> _cashIconsController;

        #endregion

        #region Ctors

        public Slot245FallenIconsFactory ( ISlot245FallenIconsConfig config ,
            SlotUiControlFactory factory ,
            ICashIconsController<CashIconItem> cashIconsController )
        {
            _config = config;
            _factory = factory;
            _cashIconsController = cashIconsController;
        }

        #endregion

        #region Methods

        public async Task<Slot245FallenIconUiControl> CreateAsync ( Core.BaseGame.IconIndex index,
            CancellationToken token )
        {
            // Cancellation is checked after the async create, so a cancelled request never
            // configures the icon.
            var iconControl = await _factory.CreateAndInitializeAsync<Slot245FallenIconUiControl> (token);
            token.ThrowIfCancellationRequested ( );

            iconControl.IsSpecial = _config.SpecialFallenIconIds.Contains (index.DrawableIndex);
            // First throws if no configured state lists this drawable index.
            iconControl.PrizeType = _config.FallenIconsStateIds.First (i => i.Value.Contains (index.DrawableIndex)).Key;
            // If several cash icons share this id, only the first one's total win is used.
            var cashIcon = _cashIconsController.Icons.FirstOrDefault (i => i.IconId == index.DrawableIndex);
            // Icons without a cash entry get a prize value of 0.
            iconControl.PrizeValue = cashIcon?.TotalWin ?? 0;

            return iconControl;
        }

        #endregion
    }
}
