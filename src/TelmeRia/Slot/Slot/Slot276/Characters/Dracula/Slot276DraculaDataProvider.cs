/*
 * Reads Dracula feature data from the current spin response: an icon id, the reel positions of
 * dynamic icons, and the reel and line cells those icons turn into. Every call reads
 * _responseProvider.Current again, so results follow whichever response is current.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;
using Monosyne.Ext;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
    public class Slot276DraculaDataProvider
    {
        private readonly ISlot276DraculaConfig _slot276DraculaConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot276DraculaDataProvider(
            ISlot276DraculaConfig slot276DraculaConfig,
            IResponseProvider<SpinResponse> responseProvider
        )
        {
            _slot276DraculaConfig = slot276DraculaConfig;
            _responseProvider = responseProvider;
        }

        public int GetIconId()
        {
            IList<DynamicIcon> dynamicIcons = _responseProvider.Current.GetDynamicIcons();
            // When the response has no dynamic icons, the count feature's count is returned.
            // Otherwise the id of the first dynamic icon is returned.
            return dynamicIcons.IsNullOrEmpty() ? _responseProvider.Current.GetCountFeature().count: dynamicIcons.FirstOrDefault().id;
        }

        public IList<IconIndex> GetTargetIconIndexes() =>
            _responseProvider.Current.GetDynamicIconIndexes()
                .Select(i => new IconIndex(i.Reel, i.Line, _slot276DraculaConfig.IdWildBatTurn, true)).ToList();

        public IList<int> GetTargetIconPositions()
            => _responseProvider.Current.GetDynamicIcons().Select(i => i.position).ToList();
    }
}
