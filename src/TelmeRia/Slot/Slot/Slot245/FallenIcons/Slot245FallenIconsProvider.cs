/*
 * Maps fallen icon ids to reel positions by searching the view reels of the current spin response.
 * It reads the response provider's current response on each call, so the positions follow
 * whichever spin response is current when GetIcons runs.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public class Slot245FallenIconsProvider : IFallenIconsProvider
    {
        #region Fields

        private readonly IResponseProvider<SpinResponse> _responseProvider;

        #endregion

        #region Ctors

        public Slot245FallenIconsProvider ( IResponseProvider<SpinResponse> responseProvider )
        {
            _responseProvider = responseProvider;
        }

        #endregion

        #region Methods

        public IList<Core.BaseGame.IconIndex> GetIcons ( IList<int> fallenIconsId )
        {
            // Returns the view reel positions whose icons match any of the given ids.
            return _responseProvider.Current.ViewReels.Find (fallenIconsId);
        }

        #endregion
    }
}
