/*
 * Wraps another spin requestor and edits its result: when the returned response is in a hunter
 * free-spin mode and its main view reels show the scatter icon, every scatter is overwritten with
 * the hunter scatter icon. The same replacement is then run over each sub view reel grid in the
 * multi-engine response holder, so the change reaches every engine's grid as well. The inner
 * request always runs first and completes before any replacement happens. The response object is
 * modified in place and the same instance is returned, including when it is null or left
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot276
{
    public class Slot276DecoratorScatterSpinRequestor : ISpinRequestor<SpinResponse>
    {
        private readonly Slot276FreeSpinsConfig _freeSpinsConfig;
        private readonly ISpinRequestor<SpinResponse> _spinRequestor;
        private readonly Slot276HunterConfig _hunterConfig;
        private readonly ISlot276FsCharactersConfig _fsCharactersConfig;
        private readonly MultiEngine.IMultiEngineResponseHolder _responseHolder;

        public Slot276DecoratorScatterSpinRequestor(Slot276FreeSpinsConfig freeSpinsConfig,
                                                    ISpinRequestor<SpinResponse> spinRequestor,
                                                    Slot276HunterConfig hunterConfig,
                                                    ISlot276FsCharactersConfig fsCharactersConfig, MultiEngine.IMultiEngineResponseHolder responseHolder)
        {
            _freeSpinsConfig = freeSpinsConfig;
            _spinRequestor = spinRequestor;
            _hunterConfig = hunterConfig;
            _fsCharactersConfig = fsCharactersConfig;
            _responseHolder = responseHolder;
        }

        public async Task<SpinResponse> DoRequest()
        {
            var response = await _spinRequestor.DoRequest();

            if (response != null)
            {
                // Either id qualifies: the feature id from the hunter config or the hunter id from
                // the free-spin characters config.
                if (response.freeSpinModeId == _hunterConfig.FeatureId || response.freeSpinModeId == _fsCharactersConfig.HunterId)
                {
                    // Only the main ViewReels are tested for a scatter; if none is found there,
                    // the sub view reels are left as they are.
                    if (response.ViewReels.Any(l => l.Contains(_freeSpinsConfig.ScatterIcon)))
                    {
                        ReplaceIcons(response.ViewReels, _freeSpinsConfig.ScatterIcon, _freeSpinsConfig.HunterScatterIcon);

                        // Sub view reels are read from the shared response holder rather than from
                        // the response, so they are rewritten in whatever state the holder has at
                        // this point.
                        foreach (var subViewReel in _responseHolder.SubViewReels)
                        {
                            ReplaceIcons(subViewReel, _freeSpinsConfig.ScatterIcon, _freeSpinsConfig.HunterScatterIcon);
                        }
                    }
                }
            }

            return response;
        }

        private void ReplaceIcons(List<List<int>> viewReels, int iconToReplace, int iconForWhichReplace)
        {
            // Each position returned by Find supplies Reel as the outer index and Line as the
            // inner index, and that cell is overwritten directly in the passed list.
            viewReels.Find(iconToReplace).ForEach(i =>
            {
                viewReels[i.Reel][i.Line] = iconForWhichReplace;
            });
        }
    }
}
