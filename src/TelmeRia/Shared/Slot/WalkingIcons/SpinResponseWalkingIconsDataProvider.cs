using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot;

namespace TelmeRia.Shared.Slot.WalkingIcons
{
    /// <summary>
    /// The walking icons where the current spin response shows them: every cell of its view reels that
    /// holds one of the walking icon ids, reel by reel.
    /// </summary>
    public class SpinResponseWalkingIconsDataProvider : IWalkingIconsDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IList<int> _iconIds;

        public SpinResponseWalkingIconsDataProvider(IResponseProvider<SpinResponse> responseProvider, IList<int> iconIds)
        {
            _responseProvider = responseProvider;
            _iconIds = iconIds;
        }

        public IList<IconIndex> GetData()
        {
            return _responseProvider.Current.FindIcons(_iconIds);
        }
    }
}
