/*
 * Pays out an ordinary prize icon. After the shared fly-to-footer animation, it adds the icon's
 * prize value times its win multiplier to the running total win. The prize types it accepts come
 * from the list given to the base constructor.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public class Slot245FallenIconPrizeProcessor : Slot245FallenIconPrizeProcessorBase
    {
        #region Ctors

        public Slot245FallenIconPrizeProcessor ( IList<int> prizeTypes ,
            IFramePulse framePulse ,
            ISpinStopFooter footer ,
            ISlotSceneProvider sceneProvider ,
            IReelEngine reelEngine ,
            IFooterFreeSpinsTotalWinController totalWinController ) : 
            base (prizeTypes, framePulse, footer, sceneProvider, reelEngine, totalWinController)
        {
            
        }

        #endregion

        #region Methods

        protected override async Task ProcessAsync ( ISlot245FallenIcon icon, CancellationToken token )
        {
            await MoveToFooterAsync (icon, token);
            // For example, a value of 200 with multiplier 2 adds 400.
            await SetTotalWinAsync (icon.PrizeValue * icon.WinMultiplier, token);
        }

        #endregion
    }
}
